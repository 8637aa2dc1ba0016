/*
 * Builds Unity AnimatorOverrideController instances from a base controller and a list of
 * replacements, each pairing one original clip with candidate clips, of which one is picked at
 * random per call. GetNewControllerInstance wraps the base controller and passes the result to
 * RandomizeAnimatorController. That method refills a cached pair array from TryGetOverride on each
 * non-empty replacement and applies it. In the editor, OnValidate keeps replacements one-to-one
 * and in order with the base controller's distinct clips. When they drift, it rebuilds the list
 * and keeps earlier candidate arrays for clips still present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Tortetia.TG.Utility.Animations.ARAnimator {
    public class ARAnimatorOverrideController : ScriptableObject
    {
        //===== Referances
        public RuntimeAnimatorController animatorController;
        /// <summary>
        /// Kept by OnValidate as one entry per distinct clip of animatorController, in the same
        /// order.
        /// </summary>
        public ClipReplacement[] replacements;
    
        //===== Local properties
        private KeyValuePair <AnimationClip, AnimationClip> [] overrides;


        //===== Accessors

        /// <summary>
        /// Create a new animtor override controller instance
        /// </summary>
        /// <returns> a new override animation controller</returns>
        public UnityEngine.AnimatorOverrideController GetNewControllerInstance()
        {
            var overrideController = new UnityEngine.AnimatorOverrideController(animatorController);

            // Apply overrides
            RandomizeAnimatorController(overrideController);
            return overrideController;
        }

        /// <summary>
        /// A null controller is left as is and nothing happens. Every call draws fresh random
        /// picks, and replacements with no candidates add no pair to the list.
        /// </summary>
        public void RandomizeAnimatorController (UnityEngine.AnimatorOverrideController controller)
        {
            if (controller == null)
                return;

            // Initialize overrides if null or sized for another count of non-empty replacements.
            if (overrides == null || overrides.Length != replacements.Count(r => !r.IsEmpty))
                InitializeOverridesArray();

            // Fill overrides array
            int i = 0;
            // Only non-empty replacements yield a pair, so exactly count slots are filled.
            foreach (var clipReplacement in replacements)
                if (clipReplacement.TryGetOverride(out KeyValuePair <AnimationClip, AnimationClip> output))
                    overrides[i++] = output;

            // The same cached array is passed on each call; only its contents change between
            // calls.
            controller.ApplyOverrides(overrides);
        }

        public void Reset()
        {
            // Makes the next randomisation create the overrides array anew.
            overrides = null;
        }
        private void InitializeOverridesArray()
        {
            // The count uses the same non-empty test as the size check above, so a cached array is
            // reused only when its length still fits; for entries with 3, 0 and 2 candidates the
            // count is 2.
            var count = replacements.Where(r => !r.IsEmpty).Count();
            overrides = new KeyValuePair<AnimationClip, AnimationClip>[count];
        }


        //===== Editor

        [ContextMenu("Refresh")]
        void OnValidate()
        {
            if (animatorController == null)
            {
                replacements = null;
                return;
            }
        
            // Distinct keeps a clip used by several states once, so clips [A, B, A] become [A, B].
            var clips = animatorController.animationClips.Distinct().ToArray();
            if (replacements == null || clips.Length != replacements.Length)
            {
                CreateNewReplacements(clips);
                return;
            }
        
            // Comparison is by position, so merely reordered clips still trigger a rebuild.
            for (var i = 0; i < replacements.Length; i++)
            {
                if (replacements[i].originalClip != clips[i])
                {
                    CreateNewReplacements(clips);
                    return;
                }
            }
        }

        /// <summary>
        /// Builds one entry per clip and takes the candidate array of any old entry with the same
        /// original clip, so edits survive reordering. Clips new to the controller start with null
        /// candidates, which counts as empty. The array reference is shared, not copied.
        /// </summary>
        private void CreateNewReplacements(AnimationClip[] clips)
        {
            var newReplacements = new ClipReplacement[clips.Length];
            
            for (int i = 0; i < clips.Length; i++)
            {
                var replacement = newReplacements[i] = new ClipReplacement();
                replacement.originalClip = clips[i];
                
                if (replacements != null)
                {
                    foreach (var r in replacements)
                    {
                        if (r.originalClip == replacement.originalClip)
                        {
                            replacement.clips = r.clips;
                            break;
                        }
                    }
                }
            }
            
            replacements = newReplacements;
        }


        //===== Types

        [Serializable]
        public class ClipReplacement
        {
            public AnimationClip originalClip;
            public AnimationClip[] clips;
            public bool IsEmpty => clips == null || clips.Length == 0;

            /// <summary>
            /// Gets random override
            /// </summary>
            public virtual bool TryGetOverride(out KeyValuePair<AnimationClip, AnimationClip> output)
            {
                if (IsEmpty)
                {
                    output = default;
                    return false;
                }
            
                // The int overload of Random.Range excludes its maximum, so with 3 candidates the
                // index is 0, 1 or 2.
                output = new KeyValuePair<AnimationClip, AnimationClip>(originalClip, clips[Random.Range(0, clips.Length)]);
                return true;
            }

            /// <summary>
            /// The candidate array is copied with ToArray, and null stays null; the clip objects
            /// themselves are shared.
            /// </summary>
            public ClipReplacement Copy() => new ClipReplacement()
            {
                originalClip = originalClip,
                clips = clips?.ToArray(),
            };
        }
    }
}
