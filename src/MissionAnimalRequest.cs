/*
 * Component whose Start, Update and OnMouseUp handlers are all empty.
 */
using UnityEngine;

public class MissionAnimalRequest : MonoBehaviour
{

	void Start()
	{
	}

	void Update()
	{
	}

	void OnMouseUp()
	{
	}
}
