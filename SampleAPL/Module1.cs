internal partial class Module1
{
	/// <summary>
	/// ID of the opened device: the first entry of the connection list
	/// </summary>
	internal static short g_nDeviceId;
}
