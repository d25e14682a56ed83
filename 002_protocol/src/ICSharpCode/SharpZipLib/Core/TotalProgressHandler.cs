/*
 * Callback signatures for reporting progress as done against total, and completion with a success
 * flag.
 */
using System;

namespace ICSharpCode.SharpZipLib.Core
{
	public delegate void TotalProgressHandler(object sender, long done, long total);

	public delegate void TotalFinishHandler(object sender, System.Boolean successed);
}
