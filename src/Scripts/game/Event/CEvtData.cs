/*
 * Event roles, and event step types numbered 1 to 4.
 */
using UnityEngine;

public enum eEvtRole
{
	Plaintiff,
	Criminal
}

public enum eEvtType
{
	Plaintiff = 1,
	SelectQuestion = 2,
	SelectOption = 3,
	CatchCriminal = 4
}
