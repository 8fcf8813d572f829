/*
 * Drives the color of material instances from four animation curves, one per channel, evaluated at
 * the time since Start or the last enable. Start collects the materials of the listed renderers,
 * or of the mesh and skinned mesh renderers found when _autoScan is set. LateUpdate writes the
 * same color to every one of them each frame.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Common/MaterialAnimator")]
public class MaterialAnimator : MonoBehaviour
{
	#region Inspector Properties
	public AnimationCurve _colorCurveA;
	public AnimationCurve _colorCurveR;
	public AnimationCurve _colorCurveG;
	public AnimationCurve _colorCurveB;
	public MeshRenderer[] _meshRenderers;
	public SkinnedMeshRenderer[] _skinnedMeshRenderers;
	public bool _autoScan;
	#endregion
	protected float _startTime;
	
	protected List<Material> _curMaterials = new List<Material>();
	
	void Awake()
	{
		if(_autoScan)
		{
			_meshRenderers = GetComponentsInChildren<MeshRenderer>();
			_skinnedMeshRenderers = GetComponentsInChildren<SkinnedMeshRenderer>();
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		foreach(var item in _meshRenderers)
		{
			for(int i=0;i<item.sharedMaterials.Length;++i)
			{
				// Reading materials gives each renderer its own copies, so the color changes don't
				// reach the shared material assets.
				_curMaterials.Add(item.materials[i]);
			}
		}
		foreach(var item in _skinnedMeshRenderers)
		{
			for(int i=0;i<item.sharedMaterials.Length;++i)
			{
				_curMaterials.Add(item.materials[i]);
			}
		}
		_startTime = Time.time;
	}
	
	void OnEnable()
	{
		_startTime = Time.time;
	}
	
	void LateUpdate ()
	{
		float timeElapsed = Time.time-_startTime;
		
		// A curve with no keys gives a fixed value, 0.5 for R, G and B and 1 for alpha, so an
		// empty setup yields opaque mid-gray.
		Color newColor = new Color(
			_colorCurveR.length <= 0 ? 0.5f : _colorCurveR.Evaluate(timeElapsed),
			_colorCurveG.length <= 0 ? 0.5f : _colorCurveG.Evaluate(timeElapsed), 
			_colorCurveB.length <= 0 ? 0.5f : _colorCurveB.Evaluate(timeElapsed),
			_colorCurveA.length <= 0 ? 1f : _colorCurveA.Evaluate(timeElapsed));
		foreach(var material in _curMaterials)
		{
			material.color = newColor;
		}
	}
}
