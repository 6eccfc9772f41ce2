namespace u_ApsSpecEvaluation
{
    /// <summary>
    /// 省電力防止クラス: keeps the system and the display awake while started.
    /// </summary>
    public class PreventPowSavingManager
    {
        /// <summary>
        /// 省電力防止開始 (stays in force until Stop)
        /// </summary>
        public void Start()
        {
            Utility.ChangeSaveMode(Utility.ExecutionState.Continuous
                | Utility.ExecutionState.SystemRequired | Utility.ExecutionState.DisplayRequired);
        }

        /// <summary>
        /// 省電力防止終了 (power saving allowed again)
        /// </summary>
        public void Stop()
        {
            Utility.ChangeSaveMode(Utility.ExecutionState.Continuous);
        }
    }
}
