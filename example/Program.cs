// Plays the engine's and editor's part for the scripts under src/: sets the serialized fields, runs
// the editor's "Refresh" and Awake, then sends the state-machine callbacks for a few states.
using System;
using System.Linq;
using System.Reflection;
using Tortetia.TG.Utility.Animations.ARAnimator;
using UnityEngine;

// Calls a private message method, as the engine or editor does.
static void Send(object target, string message) =>
    target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, null);

static AnimationClip Clip(string name) => new AnimationClip { name = name };

var idle = Clip("Idle");
var asset = new ARAnimatorOverrideController
{
    animatorController = new RuntimeAnimatorController { animationClips = new[] { idle, Clip("Walk"), idle, Clip("Attack") } },
};
Send(asset, "OnValidate");
asset.replacements[0].clips = new[] { Clip("Idle Stretch"), Clip("Idle Yawn"), Clip("Idle Look Around") };
asset.replacements[1].clips = new[] { Clip("Walk Limp"), Clip("Walk Strut") };

var gameObject = new GameObject { name = "Hero" };
var animator = gameObject.AddComponent<Animator>();
var arAnimator = gameObject.AddComponent<ARAnimator>();
arAnimator.overrideController = asset;
Send(arAnimator, "Awake");

var trigger = new AnimationRandomTrigger { triggerChance = 10, triggerName = "Fidget" };
var caller = new AnimationClipRandomizeCaller();
for (var state = 1; state <= 5; state++)
{
    for (var frame = 0; frame < 10; frame++)
        trigger.OnStateUpdate(animator, default, 0);
    caller.OnStateExit(animator, default, 0);
    var controller = (UnityEngine.AnimatorOverrideController)animator.runtimeAnimatorController;
    Console.WriteLine($"state exit {state}: " +
        string.Join(", ", asset.replacements.Select(r => $"{r.originalClip.name} -> {controller[r.originalClip].name}")));
}
Console.WriteLine($"trigger Fidget set: {animator.GetBool("Fidget")}");
