/*
 * Receivers of red-dot badge state, which is None, Red or New.
 */
using UnityEngine;

public interface IRedPointNodeReciever {
	void SetRed(eRedPointType type);
}
public enum eRedPointType{
	None,Red,New
}
