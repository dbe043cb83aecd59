/*
 * Signature of callbacks that receive a service and the exception it raised.
 */
using System;

namespace Torrira.DTS
{
	public delegate void OnDTSError(DataTransformationService _dts, Exception _e);
}
