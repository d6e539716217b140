namespace GX103
{
    /// <summary>
    /// The unit's product name, taken from a reply line such as "Product: Compact 4".
    /// </summary>
    public class ProductName
    {
        public string Name { get; private set; }

        public ProductName(string replyLine)
        {
            Name = replyLine.Substring(replyLine.IndexOf(':') + 1).Trim();
        }
    }
}
