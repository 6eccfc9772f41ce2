namespace u_ApsSpecEvaluation
{
    /// <summary>
    /// Return codes of the library that the measurement polls for
    /// </summary>
    public enum UsbErr
    {
        /// <summary> 正常終了 (NOERROR; also "capture done" from GetCaptureStatus) </summary>
        SUCCESS         = 0,
        /// <summary> 撮像中 (NOW_CAPTURING) </summary>
        STATE_RUNNING   = 1
    }
}
