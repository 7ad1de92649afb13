namespace Serial
{
    /// <summary>
    /// Power-control state of one band. 20 entries cover the 2.4 GHz rates; the 5 GHz code uses 16.
    /// </summary>
    public class calibration
    {
        public bool enable = false;
        public int count = 0;
        public int GetValueSaveCount = 0;
        public int[] DefaultValue = new int[20];
        public int[] SettingValue = new int[20];
        public string[] settingdB = new string[20];
    }
}
