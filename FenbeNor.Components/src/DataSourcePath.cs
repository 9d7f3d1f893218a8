/*
 * Data source slots numbered 0 to 3; default(DataSourcePath) is ShopData.
 */
namespace FenbeNor.Components
{
    public enum DataSourcePath
    {
        ShopData = 0,
        BbsData = 1,
        StatData = 2,
        DefaultData = 3
    }

}
