/*
 * On state entry, adds the configured amount to the stage's jewel total, then animates the counter
 * gain only while its animation helper is enabled.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Customize")]
	[Tooltip("")]
    public class CD_AddGold  : FsmStateAction
    {
        /// <summary>
        /// Added as-is, so a negative value lowers the total.
        /// </summary>
        public FsmInt _gold;
        public CD_AddGold() {
         }
		
		public override void OnEnter()
		{
			Do();
		}	

        private void Do()
        {
            Stage._instance.jewel += _gold.Value;
            if (GameUIGroup._instance._jewelIntAnimationHelper.enabled)
            {
                GameUIGroup._instance._jewelIntAnimationHelper.SendMessage("OnAdd", _gold.Value);
            }
        }

		public override void Reset()
		{
		}

    }
}
