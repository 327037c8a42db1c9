/*
 * Declares a three-value enum, LOAD_METHOD, in the zneGIF namespace.
 */
using UnityEngine;
namespace zneGIF
{
	public enum LOAD_METHOD
	{
		NO_FRAME_AT_FIRST,
		ONE_FRAME_AT_FIRST,
		ALL_FRAME_AT_FIRST,
	}
}
