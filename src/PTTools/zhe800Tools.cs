namespace PTTools
{
    /// <summary>
    /// Page scraper for zhe800: the title and price come from the page's meta tags, as for xingfujie.
    /// </summary>
    public class zhe800Tools : xingfujieTools
    {
    }
}
