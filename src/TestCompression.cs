/*
 * MonoBehaviour with empty Start and Update, so it adds no behavior.
 */
using UnityEngine;

public class TestCompression : MonoBehaviour
{
	void Start()
	{
	}

	void Update()
	{
	}
}
