// Stand-in for the platform framework's ExcelFileType: not the maker's code.
namespace TorveNor.ServiceLayer.Services.Excel
{
    public enum ExcelFileType
    {
        Csv,
        Xls,
        Xlsx
    }
}
