/*
 * Component whose Start, Update and Main do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class skin : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
