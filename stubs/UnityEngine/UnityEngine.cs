// A plain stand-in for the Unity engine's UnityEngine assembly, which exists only inside the engine.
// It holds only the members that the scripts under src/, the example and the tests call. There is no
// engine loop or editor: the caller sets the serialized fields and sends the messages as the engine would.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Object {
        public string name;
    }

    public class ScriptableObject : Object {
    }

    public class Component : Object {
        public GameObject gameObject;

        public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();

        public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;
    }

    public class MonoBehaviour : Component {
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();

        public T AddComponent<T>() where T : Component, new() {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class AnimationClip : Object {
    }

    public class RuntimeAnimatorController : Object {
        public AnimationClip[] animationClips;
    }

    public class AnimatorOverrideController : RuntimeAnimatorController {
        private readonly RuntimeAnimatorController controller;
        private readonly Dictionary<AnimationClip, AnimationClip> overrides = new Dictionary<AnimationClip, AnimationClip>();

        public AnimatorOverrideController(RuntimeAnimatorController controller) {
            this.controller = controller;
        }

        /// <summary>
        /// The clip that plays for an original clip of the base controller: its override, else itself.
        /// </summary>
        public AnimationClip this[AnimationClip original] => overrides.GetValueOrDefault(original) ?? original;

        public void ApplyOverrides(IList<KeyValuePair<AnimationClip, AnimationClip>> pairs) {
            foreach (var pair in pairs)
                if (controller.animationClips.Contains(pair.Key))
                    overrides[pair.Key] = pair.Value;
        }
    }

    public class Animator : Component {
        public RuntimeAnimatorController runtimeAnimatorController;
        private readonly HashSet<string> triggers = new HashSet<string>();

        public void SetTrigger(string name) => triggers.Add(name);

        /// <summary>
        /// What the engine does when a transition consumes the trigger.
        /// </summary>
        public void ResetTrigger(string name) => triggers.Remove(name);

        public bool GetBool(string name) => triggers.Contains(name);
    }

    public struct AnimatorStateInfo {
    }

    public abstract class StateMachineBehaviour : ScriptableObject {
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        }
    }

    public static class Random {
        /// <summary>
        /// A uniform int from min up to, not including, max.
        /// </summary>
        public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
    }

    public class ContextMenuAttribute : Attribute {
        public ContextMenuAttribute(string itemName) {
        }
    }
}
