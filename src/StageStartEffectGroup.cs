/*
 * When spawned, shows the current stage index on its sprite text.
 */
using UnityEngine;

public class StageStartEffectGroup : MonoBehaviour
{
	public SpriteTextHelper       _stageSTH;
	
	private void OnSpawned()
	{
		_stageSTH.Refresh(Stage._instance.curStageIndex);
	}
}
