namespace PelviMex.AddOn
{
    /// <summary>
    /// A user setting that changed, as submitted for tracking.
    /// </summary>
    public interface IUserSettingData
    {
        string Key { get; }

        string Value { get; }

        string Previous { get; }
    }

    /// <summary>
    /// A yes/no user setting that changed: its key, its new value and its value before.
    /// </summary>
    public class UserSettingData : IUserSettingData
    {
        public UserSettingData(string key, bool value, bool previous)
        {
            this.Key = key;
            this.Value = value.ToString();
            this.Previous = previous.ToString();
        }

        public string Key { get; private set; }

        public string Value { get; private set; }

        public string Previous { get; private set; }
    }
}
