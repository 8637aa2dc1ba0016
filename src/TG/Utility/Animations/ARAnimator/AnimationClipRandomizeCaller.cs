/*
 * When a state carrying this behaviour is exited, asks an ARAnimator on the animator's GameObject,
 * if there is one, to randomize again.
 */
using UnityEngine;

namespace Tortetia.TG.Utility.Animations.ARAnimator {

    public class AnimationClipRandomizeCaller : StateMachineBehaviour {

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (animator.TryGetComponent(out ARAnimator anim))
            {
                anim.Randomize();
            }
        }
    }

}
