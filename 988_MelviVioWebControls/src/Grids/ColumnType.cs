namespace MelviVio.Web.Controls.Grids
{
    /// <summary>
    /// Val123 compatible column type, maintains compatibility with previous renders.
    /// </summary>
    public enum ColumnType
    {
        /// <summary>
        /// An unknown column type.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Column containing text.
        /// </summary>
        Text = 1,

        /// <summary>
        /// Column containing checkbox inputs.
        /// </summary>
        CheckBox = 2,

        /// <summary>
        /// Column containing dropdown list inputs.
        /// </summary>
        DropDownList = 3,

        /// <summary>
        /// Column containing radio button inputs.
        /// </summary>
        RadioButton = 4,

        /// <summary>
        /// Column containing image selector inputs.
        /// </summary>
        ImageSelector = 5,

        /// <summary>
        /// Column containing slider inputs.
        /// </summary>
        Slider = 6,

        /// <summary>
        /// Column containing numeric answer inputs.
        /// </summary>
        NumericAnswer = 7,

        /// <summary>
        /// Column containing star rating rates.
        /// </summary>
        StarRating = 8,
        Choice = 9,
        Chart = 10,
        List = 11,
        Date = 12,
        Time = 13,
        Search = 14,
        RunningTotal = 15,
        Ranking = 16,
        MultiTextbox = 17
    }
}
