/*
 * Button choices a message popup can offer: Buy, Retry, Ok or Yes.
 */
using UnityEngine;


public enum MessageButtonType{
	Buy,
	Retry,
	Ok,
	Yes
}
