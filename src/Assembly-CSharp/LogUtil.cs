/*
 * An empty class with no fields or methods to call.
 */
using UnityEngine;

public class LogUtil
{
}
