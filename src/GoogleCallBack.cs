/*
 * Declares one parameterless callback, closedCallBack, for implementers to receive.
 */
using UnityEngine;

public interface GoogleCallBack  {

	void closedCallBack();
}
