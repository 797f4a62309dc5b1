// Stand-in for the iTween add-on, not its code: MoveTo along a path of transforms at an even pace
// over the given time, frame by frame, sending "onupdate" to the moved object each step and
// "oncomplete" once at the end, as Unity messages. Only the linear ease is known.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	Transform[] path;
	float duration;
	float elapsed;
	string onUpdate;
	string onComplete;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.path = (Transform[])args["path"];
		tween.duration = (float)args["time"];
		tween.onUpdate = args["onupdate"] as string;
		tween.onComplete = args["oncomplete"] as string;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float progress = Mathf.Clamp01(elapsed / duration);
		transform.position = PointAlongPath(progress);
		if (onUpdate != null)
			gameObject.SendMessage(onUpdate);
		if (progress >= 1f)
		{
			if (onComplete != null)
				gameObject.SendMessage(onComplete);
			Destroy(this);
		}
	}

	Vector3 PointAlongPath(float progress)
	{
		float total = 0f;
		for (int i = 1; i < path.Length; i++)
			total += Vector3.Distance(path[i - 1].position, path[i].position);
		float left = progress * total;
		for (int i = 1; i < path.Length; i++)
		{
			Vector3 from = path[i - 1].position;
			float leg = Vector3.Distance(from, path[i].position);
			if (leg > 0f && left <= leg)
				return from + (path[i].position - from) * (left / leg);
			left -= leg;
		}
		return path[path.Length - 1].position;
	}
}
