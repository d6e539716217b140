namespace GX103
{
    /// <summary>
    /// The unit's software version, taken from a reply line such as "Version: 4.12".
    /// </summary>
    public class SoftVersion
    {
        public string Version { get; private set; }

        public SoftVersion(string replyLine)
        {
            Version = replyLine.Substring(replyLine.IndexOf(':') + 1).Trim();
        }

        public override string ToString()
        {
            return Version;
        }
    }
}
