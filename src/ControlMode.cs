/*
 * Control scheme options; touch takes the value 2 because it follows simple at 1.
 */
using UnityEngine;

public enum ControlMode
{
	simple = 1,
	touch,
}
