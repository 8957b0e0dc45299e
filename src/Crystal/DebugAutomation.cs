namespace Crystal
{
    public static class DebugAutomation
    {
        /// <summary> No automated debug run in this build. </summary>
        public static bool IsEnabled
        {
            get { return false; }
        }
    }
}
