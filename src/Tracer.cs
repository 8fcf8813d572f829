/*
 * Moves a pooled effect in a straight line from _startPos to _endPos over _duration seconds,
 * spawning an optional effect at each end from the WeaponEffect pool. Timing starts on the first
 * Update after spawning rather than at the spawn itself. The object despawns itself 0.1 s after it
 * arrives, and OnSpawned and OnDespawned reset that cycle for reuse.
 */
using UnityEngine;

public class Tracer : MonoBehaviour
{
    protected GameObject _curGameObject;
    protected Transform _curTransform;

    public GameObject _startPosEffectPrefab;
    public GameObject _endEffectPrefab;

    [System.NonSerialized]
    public Vector3 _startPos;
    [System.NonSerialized]
    public Vector3 _endPos;
    public float _duration = 1f;

    protected float _startTime;
    protected int _frameCount;

    protected bool _reservedDestroy;

    void Awake()
    {
        _curGameObject = gameObject;
        _curTransform = transform;

        _curTransform.position = _startPos;

        _frameCount = 0;

        _reservedDestroy = false;
    }

    void OnSpawned()
    {
        _curTransform.position = _startPos;

        _frameCount = 0;

        _reservedDestroy = false;
    }

    void OnDespawned()
    {
        // Cancels a pending DestroySelf, so a recycled instance is not despawned by the previous
        // cycle's timer.
        CancelInvoke();
    }

    void Update()
    {
        if (!_reservedDestroy)
        {
            // Frame 0 only records the start time and snaps to _startPos, so positions assigned
            // right after spawning still take effect.
            if (_frameCount == 0)
            {
                _startTime = Time.time;
                _curTransform.position = _startPos;

                if (null != _startPosEffectPrefab)
                {
                    PoolManager.Pools["WeaponEffect"].Spawn(_startPosEffectPrefab.transform, _curTransform.position, _curTransform.rotation);
                }
            }
            else
            {
                float elapsedSeconds = Time.time - _startTime;
                float factor = elapsedSeconds / _duration;
                // Clamped so later frames stop exactly at _endPos: with a duration of 1, at 1.3 s
                // the factor is 1.
                factor = Mathf.Min(factor, 1f);

                Vector3 newPos = Vector3.Lerp(_startPos, _endPos, factor);
                _curTransform.position = newPos;

                if (factor >= 1f)
                {
                    if (null != _endEffectPrefab)
                    {
                        PoolManager.Pools["WeaponEffect"].Spawn(_endEffectPrefab.transform, _curTransform.position, _curTransform.rotation);
                    }

                    Invoke("DestroySelf", 0.1f);
                    // Blocks further updates, so the end effect and the despawn are scheduled only
                    // once.
                    _reservedDestroy = true;
                }
            }

            _frameCount++;
        }
    }

    void DestroySelf()
    {
        PoolManager.Pools["WeaponEffect"].Despawn(_curTransform);
    }
}
