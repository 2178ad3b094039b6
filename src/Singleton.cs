using UnityEngine;

/// <summary>
/// One scene object per type, reachable through Instance once its Awake has run. Nothing is created
/// on demand, so Instance is null before Awake and after OnDestroy.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	public static T Instance { get; private set; }

	public virtual void Awake()
	{
		Instance = this as T;
	}

	public virtual void OnDestroy()
	{
		if (Instance == this)
			Instance = null;
	}
}
