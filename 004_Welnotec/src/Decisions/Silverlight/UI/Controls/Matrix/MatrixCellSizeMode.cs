/*
 * Names the four ways a matrix cell's size is chosen.
 */
namespace Decisions.Silverlight.UI.Controls.Matrix
{
    public enum MatrixCellSizeMode
    {

        [System.ComponentModel.Description("Auto Size")]
        Auto,
        /// <summary>
        /// Only member without a Description attribute.
        /// </summary>
        Stretch,
        [System.ComponentModel.Description("Use Specified Minimum")]
        UseMinimum,
        [System.ComponentModel.Description("Use Specified Value")]
        UseValue
    }
}
