/*
 * On every update of a state carrying this behaviour, it rolls RandomUtil.UniformInt(0, 100) and
 * sets the named trigger when the roll is below triggerChance. The chance is therefore taken again
 * on each update.
 */
using Tortetia.TG.Code.Utility;
using UnityEngine;

namespace Tortetia.TG.Utility.Animations.ARAnimator {
    public class AnimationRandomTrigger : StateMachineBehaviour {
        public int triggerChance = 10;
        public string triggerName;
    
        override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
            if (RandomUtil.UniformInt(0, 100) < triggerChance)
                animator.SetTrigger(triggerName);
        }
    }
}
