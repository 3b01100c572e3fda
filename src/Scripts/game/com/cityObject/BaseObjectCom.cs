/*
 * Records which person, if any, currently occupies this city object.
 */
using UnityEngine;

public class BaseObjectCom : MonoBehaviour
{
	public BasePeopleCom people;

	public void Occupy(BasePeopleCom p)
	{
		people = p;
	}

	public void Release()
	{
		people = null;
	}

	public bool IsOccupied()
	{
		return people != null;
	}
}
