using System.Collections;
using UnityEngine;

/// <summary>
/// A coroutine that keeps the value of type T it yields in returnVal. A routine that yields it
/// before its first wait has it ready as soon as it starts.
/// </summary>
public class CoroutineWithData<T> {
	public T returnVal;
	private IEnumerator target;

	public CoroutineWithData(MonoBehaviour passedOwner, IEnumerator passedTarget) {
		target = passedTarget;
		passedOwner.StartCoroutine(Run());
	}

	private IEnumerator Run() {
		while (target.MoveNext()) {
			if (target.Current is T) {
				returnVal = (T)target.Current;
			}
			else {
				yield return target.Current;
			}
		}
	}
}

public static class MonoBehaviourExtensions {
	public static CoroutineWithData<T> StartCoroutine<T>(this MonoBehaviour passedOwner, IEnumerator passedTarget) {
		return new CoroutineWithData<T>(passedOwner, passedTarget);
	}
}
