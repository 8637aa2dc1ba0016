/*
 * Drives the ARAnimatorOverrideController asset, ARAnimator and the two state-machine behaviours
 * by hand, since the stub engine runs no loop. xUnit builds a new instance per test, so each test
 * starts from an asset whose base controller lists idle, walk, idle, refreshed through
 * "OnValidate", with three alternatives given to Idle. Randomness is checked by sampling: a helper
 * repeats a randomising step and gathers the clips that play for Idle.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Tortetia.TG.Utility.Animations.ARAnimator;
using UnityEngine;
using Xunit;

namespace Tests {
    public class ARAnimatorTests {
        readonly AnimationClip idle = new AnimationClip(), walk = new AnimationClip();
        readonly AnimationClip idleA = new AnimationClip(), idleB = new AnimationClip(), idleC = new AnimationClip();
        readonly ARAnimatorOverrideController asset = new ARAnimatorOverrideController();

        /// <summary>
        /// The editor's part: the controller is set, "Refresh" runs, then Idle gets alternatives and Walk none.
        /// </summary>
        public ARAnimatorTests()
        {
            // Idle is listed twice; the refresh test expects one replacement per distinct clip, in
            // first-seen order: idle, then walk.
            asset.animatorController = new RuntimeAnimatorController { animationClips = new[] { idle, walk, idle } };
            Send(asset, "OnValidate");
            // Index 0 is Idle's entry by that order; Walk's entry keeps no alternatives.
            asset.replacements[0].clips = new[] { idleA, idleB, idleC };
        }

        /// <summary>
        /// Calls a private message method, as the engine or editor does.
        /// </summary>
        static void Send(object target, string message) =>
            target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, null);

        /// <summary>
        /// If each of the three alternatives is equally likely, 200 draws miss one with chance near
        /// 3 × (2/3)^200, far too small to fail by luck.
        /// </summary>
        HashSet<AnimationClip> PlayedForIdle(Func<UnityEngine.AnimatorOverrideController> next)
        {
            var played = new HashSet<AnimationClip>();
            for (var i = 0; i < 200; i++)
                played.Add(next()[idle]);
            return played;
        }

        [Fact]
        public void NewInstancePlaysAnAlternativeOrTheOriginalWhenEmpty()
        {
            var controller = asset.GetNewControllerInstance();
            // A fresh instance is expected to be randomised already, not to start on the original
            // Idle.
            Assert.Contains(controller[idle], asset.replacements[0].clips);
            // Walk has no alternatives, so the indexer must give walk itself.
            Assert.Same(walk, controller[walk]);
        }

        [Fact]
        public void RandomizeReachesEveryAlternativeAndIgnoresNull()
        {
            var controller = asset.GetNewControllerInstance();
            var played = PlayedForIdle(() => { asset.RandomizeAnimatorController(controller); return controller; });
            Assert.Equal(new HashSet<AnimationClip> { idleA, idleB, idleC }, played);
            // Passes only if a null controller is ignored without throwing.
            asset.RandomizeAnimatorController(null);
        }

        [Fact]
        public void ReplacementsFilledOrEmptiedAfterARandomisationTakePartOrNot()
        {
            var controller = asset.GetNewControllerInstance();
            var walkA = new AnimationClip();
            // Alternatives added after the instance was made still count at the next
            // randomisation; with one choice the result is certain.
            asset.replacements[1].clips = new[] { walkA };
            asset.RandomizeAnimatorController(controller);
            Assert.Same(walkA, controller[walk]);

            // Emptying the entry again makes it take no part, so Walk plays itself.
            asset.replacements[1].clips = null;
            Assert.Same(walk, asset.GetNewControllerInstance()[walk]);
        }

        [Fact]
        public void RefreshKeepsOneReplacementPerClipAndCarriesAlternativesOver()
        {
            Assert.Equal(new[] { idle, walk }, Array.ConvertAll(asset.replacements, r => r.originalClip));

            // Reordering the base clips must move Idle's alternatives with Idle to index 1 and
            // leave Walk's new entry empty.
            asset.animatorController.animationClips = new[] { walk, idle };
            Send(asset, "OnValidate");
            Assert.Same(idle, asset.replacements[1].originalClip);
            Assert.Equal(new[] { idleA, idleB, idleC }, asset.replacements[1].clips);
            Assert.True(asset.replacements[0].IsEmpty);

            // With no base controller, the refresh leaves no replacements at all.
            asset.animatorController = null;
            Send(asset, "OnValidate");
            Assert.Null(asset.replacements);
        }

        [Fact]
        public void CopyHasItsOwnClips()
        {
            var copy = asset.replacements[0].Copy();
            // Writing into the copy's array must leave the original's first clip unchanged.
            copy.clips[0] = idleC;
            Assert.Same(idleA, asset.replacements[0].clips[0]);
            Assert.True(asset.replacements[1].Copy().IsEmpty);
        }

        [Fact]
        public void StateExitRerandomisesTheAnimatorsOwnController()
        {
            var gameObject = new GameObject();
            var animator = gameObject.AddComponent<Animator>();
            var arAnimator = gameObject.AddComponent<ARAnimator>();
            arAnimator.overrideController = asset;
            // Awake gives this Animator its own override controller built from the asset.
            Send(arAnimator, "Awake");
            var caller = new AnimationClipRandomizeCaller();
            var played = PlayedForIdle(() => {
                caller.OnStateExit(animator, default, 0);
                return (UnityEngine.AnimatorOverrideController)animator.runtimeAnimatorController;
            });
            Assert.Equal(new HashSet<AnimationClip> { idleA, idleB, idleC }, played);

            // An Animator with no ARAnimator beside it must not make the exit callback throw.
            caller.OnStateExit(new GameObject().AddComponent<Animator>(), default, 0);
        }

        [Fact]
        public void RandomTriggerFiresWithItsChanceEachFrame()
        {
            var animator = new GameObject().AddComponent<Animator>();
            var trigger = new AnimationRandomTrigger { triggerName = "Fidget", triggerChance = 100 };
            for (var frame = 0; frame < 1000; frame++)
            {
                trigger.OnStateUpdate(animator, default, 0);
                Assert.True(animator.GetBool("Fidget"));
                // Clears the trigger as a consuming transition would, so the next frame's check
                // sees only that frame's roll.
                animator.ResetTrigger("Fidget");
            }

            // At chance 0, 1000 frames must never set the trigger.
            trigger.triggerChance = 0;
            for (var frame = 0; frame < 1000; frame++)
                trigger.OnStateUpdate(animator, default, 0);
            Assert.False(animator.GetBool("Fidget"));
        }
    }
}
