// Stand-in for the platform framework's date and time display formats: not the maker's code.

namespace TorveNor.Utilities.Data
{
    public enum DateTimeFormat
    {
        
    }
}
