using System;
using System.Collections.Generic;
namespace Torrira.Reporting.ReportRenderer
{
    /// <summary>
    /// Grid of element as basic container to render the report
    /// </summary>
    [Serializable]
    public class ReportGrid
    {
        // gris of element to build the reports
        private GridElement[,] matrix;
        /// <summary>
        /// Cells are indexed [column, row]: GetLength(0) is the width and GetLength(1) the height.
        /// </summary>
        public GridElement[,] Matrix
        {
            // Created lazily on first read, sized from MatrixWidth and MatrixHeight at that
            // moment. While either is still DEFAULT_VALUE the getter returns null, so both sizes
            // must be set before the first read. Changing them later does not resize an existing
            // array, which is why the merge methods replace the array and the sizes together.
            get
            {
                //If not created, create matrix with exact with and height
                if (matrix == null && MatrixWidth != DEFAULT_VALUE && MatrixHeight != DEFAULT_VALUE)
                {
                    // A zero size gives an array with Length 0, which Copy and the merge methods
                    // treat as empty.
                    matrix = new GridElement[MatrixWidth, MatrixHeight];
                }

                return matrix;
            }
        }

        //the space the grid takes horizontally
        private int matrixWidth = DEFAULT_VALUE;
        /// <summary>
        /// Stays at DEFAULT_VALUE (-1) until set; it is the column count the lazy matrix is built
        /// with.
        /// </summary>
        public int MatrixWidth
        {
            get
            {
                return matrixWidth;
            }
            set
            {
                matrixWidth = value;
            }
        }

        //the space the grid takes vertically
        private int matrixHeight = DEFAULT_VALUE;
        /// <summary>
        /// Stays at DEFAULT_VALUE (-1) until set; it is the row count the lazy matrix is built
        /// with.
        /// </summary>
        public int MatrixHeight
        {
            get
            {
                return matrixHeight;
            }
            set
            {
                matrixHeight = value;
            }
        }

        //report title
        private String title;
        public String Title
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
            }
        }

        //Header text, of the type: Age: 18-24 | 25-45 | 45+ | Total
        private List<String> headerText;
        public List<String> HeaderText
        {
            get
            {
                // A null assigned through the setter is replaced by a new empty list on the next
                // read, so the getter never returns null.
                if (headerText == null)
                {
                    headerText = new List<string>();
                }

                return headerText;
            }
            set
            {
                headerText = value;
            }
        }

        //flag to include title and description
        private bool includeTitleAndDesc = true;
        public bool IncludeTitleAndDesc
        {
            get
            {
                return includeTitleAndDesc;
            }
            set
            {
                includeTitleAndDesc = value;
            }
        }

        // Reference index
        private int _projectIndex = 0;
        public int ProjectIndex
        {
            get
            {
                return _projectIndex;
            }
            set
            {
                _projectIndex = value;
            }
        }

        //custom report footer
        private List<String> footerText;
        public List<String> FooterText
        {
            get
            {
                // Same rule as HeaderText: reading never returns null.
                if (footerText == null)
                {
                    footerText = new List<string>();
                }

                return footerText;
            }
            set
            {
                footerText = value;
            }
        }

        /// <summary>
        /// Shifts the content of the grid down, leaving empty rows at the top
        /// </summary>
        /// <param name="_rowQty">the number of rows to insert</param>
        public void InsertTopRows(int _rowQty)
        {
            // Requires an existing matrix, otherwise Matrix is null and the reads below throw.
            // Example: a grid 3 wide and 2 high with _rowQty 2 becomes 3 by 4; old row 0 moves to
            // row 2, and rows 0 and 1 hold null, not GridElements.
            ReportGrid l_newGrid = new ReportGrid();
            // The new size comes from the array itself, not from MatrixWidth and MatrixHeight.
            l_newGrid.MatrixWidth = Matrix.GetLength(0);
            l_newGrid.MatrixHeight = Matrix.GetLength(1) + _rowQty;

            for (int l_row = 0; l_row < Matrix.GetLength(1); l_row++)
            {
                int l_newRow = l_row + _rowQty;
                for (int l_col = 0; l_col < Matrix.GetLength(0); l_col++)
                {
                    l_newGrid.Matrix[l_col, l_newRow] = Matrix[l_col, l_row];
                }
            }

            // The array and both sizes must change together, because the getter never resizes an
            // existing array.
            matrix = l_newGrid.Matrix;
            MatrixWidth = l_newGrid.MatrixWidth;
            MatrixHeight = l_newGrid.MatrixHeight;
        }

        /// <summary>
        /// Fills every cell of the grid with a new element
        /// </summary>
        public void Initialize()
        {
            // Overwrites every cell, including filled ones, with a fresh default GridElement (1 by
            // 1, right-aligned, Integer content). The sizes must be set first, otherwise Matrix is
            // null and this throws.
            for (int l_row = 0; l_row < Matrix.GetLength(1); l_row++)
            {
                for (int l_col = 0; l_col < Matrix.GetLength(0); l_col++)
                {
                    Matrix[l_col, l_row] = new GridElement();
                }
            }
        }

        /// <summary>
        /// Appends another grid below this one
        /// </summary>
        /// <param name="_rGrid">the grid to append</param>
        public void MergeWith(ReportGrid _rGrid)
        {
            // Defaults to the vertical merge; unlike the two-argument overload it returns nothing.
            MergeWith(_rGrid, true);
        }

        /// <summary>
        /// Appends another grid below or beside this one
        /// </summary>
        /// <param name="_rGrid">the grid to append</param>
        /// <param name="_vertical">true to append below, false to append on the right</param>
        /// <returns>this grid</returns>
        public ReportGrid MergeWith(ReportGrid _rGrid, bool _vertical)
        {
            if (_vertical)
            {
                return MergeVertical(_rGrid);
            }

            return MergeHorizontal(_rGrid);
        }

        /// <summary>
        /// Appends another grid on the right of this one
        /// </summary>
        /// <param name="_rGrid">the grid to append</param>
        /// <returns>this grid</returns>
        public ReportGrid MergeHorizontal(ReportGrid _rGrid)
        {
            // An absent or zero-size other grid leaves this grid untouched. This grid's own matrix
            // is read below with no check, so it must exist.
            if (_rGrid.Matrix == null || _rGrid.Matrix.Length == 0)
            {
                return this;
            }

            ReportGrid l_newGrid = new ReportGrid();
            // Example: a grid 2 wide and 3 high merged with one 4 wide and 5 high gives 6 by 5;
            // columns 0 and 1 of rows 3 and 4 stay null.
            l_newGrid.MatrixWidth = MatrixWidth + _rGrid.MatrixWidth;
            l_newGrid.MatrixHeight = Math.Max(MatrixHeight, _rGrid.MatrixHeight);
            l_newGrid.HeaderText = HeaderText;
            l_newGrid.FooterText = FooterText;

            for (int l_row = 0; l_row < Matrix.GetLength(1); l_row++)
            {
                for (int l_col = 0; l_col < Matrix.GetLength(0); l_col++)
                {
                    l_newGrid.Matrix[l_col, l_row] = Matrix[l_col, l_row];
                }
            }

            // Columns of _rGrid start right after this grid's last column.
            int l_offset = Matrix.GetLength(0);
            for (int l_row = 0; l_row < _rGrid.Matrix.GetLength(1); l_row++)
            {
                for (int l_col = 0; l_col < _rGrid.Matrix.GetLength(0); l_col++)
                {
                    // Cells are shared by reference, so later edits to a GridElement show in both
                    // grids.
                    l_newGrid.Matrix[l_col + l_offset, l_row] = _rGrid.Matrix[l_col, l_row];
                }
            }

            // Only the array and sizes are taken from l_newGrid. This grid keeps its own title,
            // header, footer and index, and those of _rGrid are dropped.
            matrix = l_newGrid.Matrix;
            matrixHeight = l_newGrid.MatrixHeight;
            matrixWidth = l_newGrid.MatrixWidth;

            return this;
        }

        /// <summary>
        /// Appends another grid below this one
        /// </summary>
        /// <param name="_rGrid">the grid to append</param>
        /// <returns>this grid</returns>
        public ReportGrid MergeVertical(ReportGrid _rGrid)
        {
            // Same guard as MergeHorizontal: an absent or empty other grid leaves this grid as it
            // is.
            if (_rGrid.Matrix != null && _rGrid.Matrix.Length > 0)
            {
                ReportGrid l_newGrid = new ReportGrid();
                // Columns past the narrower grid's width stay null. For example, widths 5 and 3
                // leave columns 3 and 4 null in the lower part.
                l_newGrid.MatrixWidth = Math.Max(MatrixWidth, _rGrid.MatrixWidth);
                // MatrixHeight of a fresh grid starts at DEFAULT_VALUE (-1), so the +1 cancels it.
                // Heights 3 and 4 give -1 + 3 + 4 + 1 = 7, with no spacer row. The sizes are set
                // here before the first read of l_newGrid.Matrix, which fixes the array size.
                l_newGrid.MatrixHeight += MatrixHeight + _rGrid.MatrixHeight + 1;
                l_newGrid.HeaderText = HeaderText;
                l_newGrid.FooterText = FooterText;

                // These loops use MatrixWidth and MatrixHeight, not the array lengths, so the
                // sizes must match the existing array.
                for (int l_col = 0; l_col < MatrixWidth; l_col++)
                {
                    for (int l_row = 0; l_row < MatrixHeight; l_row++)
                    {
                        l_newGrid.Matrix[l_col, l_row] = Matrix[l_col, l_row];
                    }
                }

                for (int l_col = 0; l_col < _rGrid.MatrixWidth; l_col++)
                {
                    for (int l_row = 0; l_row < _rGrid.MatrixHeight; l_row++)
                    {
                        // Rows of _rGrid start right after this grid's last row, at offset
                        // MatrixHeight.
                        l_newGrid.Matrix[l_col, MatrixHeight + l_row] = _rGrid.Matrix[l_col, l_row];
                    }
                }

                // As in MergeHorizontal, only the array and sizes change; everything else of
                // _rGrid is dropped.
                matrix = l_newGrid.Matrix;
                matrixHeight = l_newGrid.MatrixHeight;
                matrixWidth = l_newGrid.MatrixWidth;
            }

            return this;
        }

        /// <summary>
        /// Creates a copy of the grid sharing the same elements
        /// </summary>
        /// <returns>the copy, or this grid when it is empty</returns>
        public ReportGrid Copy()
        {
            // When the matrix is absent or empty this grid itself is returned, not a copy, so
            // callers cannot count on a separate object.
            if (Matrix != null && Matrix.Length > 0)
            {
                // Shallow copy: the array is new, but the cells and the HeaderText and FooterText
                // lists are the same objects as in this grid. Title is not copied, and
                // IncludeTitleAndDesc keeps its default of true.
                ReportGrid l_copy = new ReportGrid();
                l_copy.MatrixWidth = MatrixWidth;
                l_copy.MatrixHeight = MatrixHeight;
                l_copy.HeaderText = HeaderText;
                l_copy.FooterText = FooterText;
                l_copy.ProjectIndex = ProjectIndex;

                for (int l_col = 0; l_col < MatrixWidth; l_col++)
                {
                    for (int l_row = 0; l_row < MatrixHeight; l_row++)
                    {
                        l_copy.Matrix[l_col, l_row] = Matrix[l_col, l_row];
                    }
                }

                return l_copy;
            }

            return this;
        }

        /// <summary>
        /// Default value
        /// </summary>
        private static int DEFAULT_VALUE = -1;
        /// <summary>
        /// One cell of the grid. Width and Height are its span in cells, both 1 by default.
        /// ElementTypes can hold several types for the same cell.
        /// </summary>
        [Serializable]
        public class GridElement
        {
            /// <summary>
            /// Determines the type the elements the grid can contain 
            /// </summary>
            public enum ElementType
            {
                /// <summary>
                /// Any element in the report contains in grid
                /// </summary>
                FIRST_ELEMENT = 0,
                Statistic = 1,
                Interviewer = 2,
                ResultCode = 3,
                /// <summary>
                /// Normal Style
                /// </summary>
                StatisticResult = 4,
                /// <summary>
                /// Centered Style
                /// </summary>
                StatisticResultCentered = 5,
                /// <summary>
                /// Bold Style
                /// </summary>
                StatisticTotal = 6,
                Header1 = 7,
                Header2 = 8,
                /// <summary>
                ///  Normal in header2 style
                /// </summary>
                Header2Data = 9,
                /// <summary>
                /// Closed Interview status
                /// </summary>
                StatusClosed = 10,
                /// <summary>
                /// Open Interview status
                /// </summary>
                StatusOpen = 11,
                /// <summary>
                /// Halfopen interview status
                /// </summary>
                StatusHalfOpen = 12,
                /// <summary>
                /// title of a row
                /// </summary>
                RowTitle = 13,
                structure = 14,
                modifDate = 15,
                message = 16,
                longLabel = 17,
                shortLabel = 18,
                skipTo = 19,
                //external text
                mask = 20,
                // external text
                blocks = 21,
                // external text
                eliminate = 22,
                // external text
                textPos = 23,
                // external text
                questionTotal = 24,
                // external text
                mean = 25,
                // external text
                stdDeviation = 26,
                // external text
                //Table header style
                tableHeader = 27,
                //sub title style
                RowSubTitle = 28,
                //main header style
                ColumnTitle = 29,
                //sub header style
                ColumnSubTitle = 30,
                /// <summary>
                /// table cell, single cell
                /// </summary>
                DataCellSingle = 31,
                /// <summary>
                /// table cell top
                /// </summary>
                DataCellTop = 32,
                /// <summary>
                /// table cell middle
                /// </summary>
                DataCellMiddle = 33,
                /// <summary>
                /// table cell bottom
                /// </summary>
                DataCellBottom = 34,
                /// <summary>
                /// TOC
                /// </summary>
                IndexMenu = 35,
                /// <summary>
                /// page menu
                /// </summary>
                PagingMenu = 36,
                NoCell = 37,
                EmptyCell = 38,
                EmptyRow = 39,
                EmptyColumn = 40,
                EmptyLine = 41,
                BreakdownLabel = 42,
                ReportHeader = 43,
                ReportFooter = 44,

                /// <summary>
                /// Table border cell middle
                /// </summary>
                MergedCellMiddle = 45,
                /// <summary>
                /// Table border cell top
                /// </summary>
                MergedCellTop = 46,
                /// <summary>
                /// Table border cell bottom
                /// </summary>
                MergedCellBottom = 47,
                /// <summary>
                /// Table border cell right
                /// </summary>
                MergedCellRight = 48,
                /// <summary>
                /// Table border cell left
                /// </summary>
                MergedCellLeft = 49,
                //text alignment
                AlignCenter = 50,
                // text alignment
                AlignRight = 51,
                // text alignment
                AlignLeft = 52,
                // Vertical aligment
                VAlignTop = 53,
                // vertical text alignment
                VAlignMiddle = 54,
                //vertical text alignment
                VAlignBottom = 55,
                //dotted border
                DottedBorderCellBottom = 56,
                DottedBorderCellMiddle = 57,
                DottedBorderCellTop = 58,
                SingleCell = 59,

                //Questionnaire choice style
                /// <summary>
                /// choice item
                /// </summary>
                choiceRow = 60,
                // choice item alternate
                choiceAlternateRow = 61,
                // total choice item
                choiceTotalRow = 62,
                questionTable = 63,
                aliasNumber = 64,
                alias = 65,
                number = 66,
                inactive = 67,
                structure2 = 68,
                messageRow = 69,
                skipToRow = 70,
                order = 71,
                serie = 72,
                roster = 73,
                accordingTo = 74,
                // table that shows the choice of a question
                choiceTable = 75,
                // the choice table header
                choiceHeader = 76,
                // choice table label cell
                choiceLabelCell = 77,
                // choice table Code/Value cell
                choiceCodeCell = 78,
                // chocie table attribute cell
                choiceAttributeCell = 79,
                // choice table skipto cell
                choiceSkipToCell = 80,
                // choice table ferquency cell
                choiceFrequencyCell = 81,
                // choice table percentage cell
                choicePercentageCell = 82,
                // graph that shows the choice of a question
                Graph = 83,

                summaryHeader = 84,
                summaryNormalTitle = 85,
                summaryNormalTitleDouble = 86,
                summaryBoldTitle = 87,
                summaryNormalValue = 88,
                summaryNormalValueDouble = 89,
                summaryBoldValue = 90,
                summaryColumnSpacer = 91,

                //tracking
                TrackingHeader = 92,
                TrackingHeaderFirst = 93,
                TrackingHeaderLast = 94,
                TrackingRow = 95,
                TrackingRowFirst = 96,
                TrackingRowLast = 97,
                TrackingAlternateRow = 98,
                TrackingAlternateRowFirst = 99,
                TrackingAlternateRowLast = 100,
                TrackingTotal = 101,

                Border = 102,

                //Question Summary
                /// <summary>
                /// Section Header using elements from sections in the Tracking stored proc
                /// </summary>
                SectionHeader = 103,
                /// <summary>
                /// Used to create an empty cell where needed with an Header1 style
                /// </summary>
                EmptyHeader = 104,

                /// <summary>
                /// left first header cell
                /// </summary>
                GenericGridHeaderFirst = 105,
                /// <summary>
                /// red header cell
                /// </summary>
                GenericGridHeaderRed = 106,
                /// <summary>
                /// normal cell
                /// </summary>
                GenericGridHeader = 107,
                /// <summary>
                /// left last cell
                /// </summary>
                GenericGridHeaderLast = 108,

                /// <summary>
                /// left row, red
                /// </summary>
                GenericGridRowRed = 109,
                /// <summary>
                /// normal row cell
                /// </summary>
                GenericGridRow = 110,
                /// <summary>
                /// alternating row cell
                /// </summary>
                GenericGridRowAlternate = 111,
                /// <summary>
                /// bottom row, bold
                /// </summary>
                GenericGridTotal = 112,

                /// <summary>
                /// left most cell
                /// </summary>
                GenericGridRowFirst = 113,
                /// <summary>
                /// left most, alternating cell
                /// </summary>
                GenericGridRowFirstAlternate = 114,

                /// <summary>
                /// Multiple span title top cell
                /// </summary>
                GenericGridTitle = 115,

                /// <summary>
                /// Must remain last and one above the highest type. GetElementType stops before it,
                /// so a type given a value at or past it is never found by name.
                /// </summary>
                // Style names the report builders set on their cells.
                AutoFit = 117,
                BackColorLightBlue = 118,
                BackColorLightestBlue = 119,
                BannerCell = 120,
                BannerCellLined = 121,
                Bold = 122,
                BorderLeft = 123,
                BorderOnMe = 124,
                BreakDown = 125,
                Cell = 126,
                CellLowlight = 127,
                CellMergeMiddle = 128,
                ColumnDataColorHighlight = 129,
                ColumnDataColorTitle = 130,
                ColumnHeader = 131,
                ColumnHeaderColorBlue = 132,
                ColumnHeaderColorHighlight = 133,
                ColumnHeaderColorTitle = 134,
                ColumnHeaderColorTotal = 135,
                ColumnTotalColorDarkGray = 136,
                ColumnTotalColorHeader = 137,
                ColumnTotalColorNoParity = 138,
                ColumnTotalColorParity = 139,
                CrossTabBottomMatrixRowHeader = 140,
                CrossTabHorizontalPct = 141,
                CrossTabLabelBanner = 142,
                CrossTabLabelLeft = 143,
                CrossTabLabelRight = 144,
                CrossTabMatrixColumnHeader = 145,
                CrossTabMatrixRowHeader = 146,
                CrossTabTitle = 147,
                Data = 148,
                DataColorNoParity = 149,
                DataColorParity = 150,
                DataFillerRow = 151,
                DataFirstRow = 152,
                DataLastRow = 153,
                DataSingleRow = 154,
                EMPTY = 155,
                EmptyElement = 156,
                FetchUpCell = 157,
                FetchUpHeader = 158,
                FirstColumnColorHeader = 159,
                FirstColumnColorNoParity = 160,
                FirstColumnColorParity = 161,
                FirstColumnHeader = 162,
                Footer = 163,
                GridHeader = 164,
                GridSeparatorCell = 165,
                GroupHeader = 166,
                Header = 167,
                HeaderBottom = 168,
                HeaderMiddle = 169,
                HeaderTop = 170,
                INTERVIEWER_NAME = 171,
                ImageGraph = 172,
                InterestElement = 173,
                Italic = 174,
                LastColumnHeader = 175,
                Line = 176,
                MergeCells = 177,
                Money = 178,
                NewColumn = 179,
                NewRow = 180,
                NoBorderLeft = 181,
                NoBorderTop = 182,
                ReportGridDescription = 183,
                ReportGridTitle = 184,
                RoundedAcceptedZero = 185,
                RowHeader = 186,
                RowHeaderLowlight = 187,
                SEC_RC_NAME = 188,
                STAT_NUMBER = 189,
                STAT_TYPE = 190,
                Separator = 191,
                SubTitle = 192,
                TTL_STAT = 193,
                Title = 194,
                TotalCell = 195,
                Underlined = 196,
                VariableRowLabel = 197,
                Wrap = 198,
                elementInlineHtml = 199,
                elementInlineImage = 200,
                elementTotalVariableSum = 201,
                elementVariableBold = 202,
                elementVariableEmphasis = 203,
                elementVariableGreen = 204,
                elementVariableInteger = 205,
                elementVariableOrange = 206,
                elementVariableRed = 207,
                newLineRTFFormat = 208,
                NB_OF_ELEMENT = 209
            }

            /// <summary>
            /// Type of data in a cell; for styling purposes.
            /// </summary>
            public enum DataType
            {
                Integer,
                Decimal,
                Date,
                Percent,
                Text,
            }

            //text alignment
            public enum TextAlignment
            {
                Left,
                Center,
                Right,
            }

            //element value
            private string text;
            public string Text
            {
                get
                {
                    return text;
                }
                set
                {
                    text = value;
                }
            }

            //the width of the element in the grid
            private int width = 1;
            public int Width
            {
                get
                {
                    return width;
                }
                set
                {
                    width = value;
                }
            }


            //the height of the element in the grid
            private int height = 1;
            public int Height
            {
                get
                {
                    return height;
                }
                set
                {
                    height = value;
                }
            }

            //element list the element represent, the description
            private List<ElementType> elementTypes = new List<ElementType>();
            /// <summary>
            /// The list starts empty, not null, but the setter accepts null.
            /// </summary>
            public List<ElementType> ElementTypes
            {
                get
                {
                    return elementTypes;
                }
                set
                {
                    elementTypes = value;
                }
            }

            //element type if it is  a number, text...
            private DataType dataType;
            /// <summary>
            /// default(DataType) is Integer, the first value, so cells count as Integer unless set.
            /// </summary>
            public DataType ContentType
            {
                get
                {
                    return dataType;
                }
                set
                {
                    dataType = value;
                }
            }

            //text alignment
            private TextAlignment alignment = TextAlignment.Right;
            /// <summary>
            /// Cells are right-aligned unless set otherwise.
            /// </summary>
            public TextAlignment Alignment
            {
                get
                {
                    return alignment;
                }
                set
                {
                    alignment = value;
                }
            }

            /// <summary>
            /// helper methode to get the element type enum from a string
            /// </summary>
            /// <param name="_elementTypeToFind">the value to compare the element type to</param>
            /// <returns>the ElementType</returns>
            public static ElementType GetElementType(string _elementTypeToFind)
            {
                // The search starts at Statistic, so FIRST_ELEMENT is never returned by name. The
                // match on ToString is exact and case-sensitive: "Header1" is found, "header1" is
                // not.
                for (ElementType l_et = ElementType.Statistic; l_et < ElementType.NB_OF_ELEMENT; l_et++)
                {
                    if ((l_et).ToString() == _elementTypeToFind)
                        return l_et;
                }

                // Unknown, mis-cased and null names all fall back to Statistic instead of raising
                // an error.
                return ElementType.Statistic;
            }

        }

    }
}
