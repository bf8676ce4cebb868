namespace PTTools
{
    /// <summary>
    /// Page scraper for wbssfs: the title and price come from the page's meta tags, as for xingfujie.
    /// </summary>
    public class wbssfsTools : xingfujieTools
    {
    }
}
