using UnityEngine;

namespace Tortetia.TG.Utility.Animations.ARAnimator {
    /// <summary>
    /// Gives the Animator on its GameObject an override controller of its own, taken from the asset.
    /// </summary>
    public class ARAnimator : MonoBehaviour {
        public ARAnimatorOverrideController overrideController;

        private UnityEngine.AnimatorOverrideController controller;

        void Awake()
        {
            controller = overrideController.GetNewControllerInstance();
            GetComponent<Animator>().runtimeAnimatorController = controller;
        }

        /// <summary>
        /// Re-randomises this instance's own override controller.
        /// </summary>
        public void Randomize()
        {
            overrideController.RandomizeAnimatorController(controller);
        }
    }
}
