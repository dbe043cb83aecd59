/*
 * Describes a report layout for the GUI as trees. ReportStructure holds one column tree and one
 * row tree of ReportElement nodes and works out the grid's size from the leaf counts and depths of
 * those trees. ReportTree holds ReportTreeElement nodes for one side, each tied to a ReportGroups
 * object; it finds the node for a given group by reference with a depth-first search. Child lists
 * are created on first access, so callers never get a null list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Torrira.Reporting
{
    /// <summary>
    /// Report structure - used to keep track in GUI
    /// </summary>
    [Serializable()]
    public class ReportStructure
    {
        /// <summary>
        /// Root of the column tree; its leaf count gives the number of data columns, and its depth
        /// adds header rows.
        /// </summary>
        private ReportElement columnElement;
        private ReportElement rowElement;

        public ReportElement ColumnElement
        {
            get
            {
                return columnElement;
            }
        }
        public ReportElement RowElement
        {
            get
            {
                return rowElement;
            }
        }
        /// <summary>
        /// Row header depth minus the root level, plus one column per column-tree leaf. Example:
        /// the column root has two children and one of them has three children, so GetLenght is 1 +
        /// 3 = 4. A bare row root has GetHeight 1. Length is then 1 - 1 + 4 = 4.
        /// </summary>
        public int Length
        {
            get
            {
                return RowElement.GetHeight() - 1 + ColumnElement.GetLenght();
            }
        }

        /// <summary>
        /// The mirror of Length. With the same trees, the column GetHeight is 3 and the row
        /// GetLenght is 1, so Height is 3 - 1 + 1 = 3.
        /// </summary>
        public int Height
        {
            get
            {
                return ColumnElement.GetHeight() - 1 + RowElement.GetLenght();
            }
        }

        /// <summary>
        /// Both roots start as childless nodes, so a new structure is 1 long and 1 high.
        /// </summary>
        public ReportStructure()
        {
            columnElement = new ReportElement();
            rowElement = new ReportElement();
        }

        [Serializable()]
        public class ReportElement
        {
            public enum ElementType { Statistic, StatisticResult, StatisticTotal, ResultCode, Interviewer, QuestionStatistic, QuestionStatisticResult, QuestionStatisticTotal,CustomStatistic,CustomStatisticResult,CustomStatisticTotal }
            public enum DataType { Integer, Decimal, Date, Percent, Text }

            private ElementType type;
            private DataType dataType;
            private String textValue;
            private int rankNumber;
            /// <summary>
            /// Starts at 1, while RankNumber starts at 0.
            /// </summary>
            private int objectRank = 1; 
            private List<ReportElement> elementList;
            private bool isRowElement;

            public ElementType Type
            {
                get
                {
                    return type;
                }
                set
                {
                    type = value;
                }
            }
            public DataType ElementDataType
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
            public String TextValue
            {
                get
                {
                    return textValue;
                }
                set
                {
                    textValue = value;
                }
            }
            public int RankNumber
            {
                get
                {
                    return rankNumber;
                }
                set
                {
                    rankNumber = value;
                }
            }
            /// <summary>
            /// Creates the list if the field is null, so recursive size checks can always use
            /// Count.
            /// </summary>
            public List<ReportElement> ElementList
            {
                get
                {
                    if (elementList == null)
                    {
                        elementList = new List<ReportElement>();
                    }
                    
                    return elementList;
                }
            }

            public int ObjectRank
            {
                get
                {
                    return objectRank;
                }
                set
                {
                    objectRank = value;
                }
            }

            public bool IsRowElement
            {
                get
                {
                    return isRowElement;
                }
                set
                {
                    isRowElement = value;
                }
            }

            /// <summary>
            /// New nodes default to a text-typed StatisticResult.
            /// </summary>
            public ReportElement()
            {
                elementList = new List<ReportElement>();
                Type = ElementType.StatisticResult;
                ElementDataType = DataType.Text;
                
            }

            /// <summary>
            /// Counts leaves: a node with no children counts as 1, otherwise it sums its children's
            /// counts. Example: children of lengths 1 and 3 give 4.
            /// </summary>
            public int GetLenght()
            {                
                int length = 0;
                if (ElementList.Count == 0)
                {
                    length = 1;
                }
                else
                {
                    foreach (ReportElement reportElement in ElementList)
                    {
                        length = length + reportElement.GetLenght();
                    }
                }

                return length;
            }

            /// <summary>
            /// Depth of the subtree: a leaf is 1, and any other node is 1 plus its deepest child's
            /// height.
            /// </summary>
            public int GetHeight()
            {
                int height = 0;
                if(ElementList.Count > 0){
                    foreach (ReportElement reportElement in ElementList)
                    {
                        int h = reportElement.GetHeight();
                        if (h > height)
                        {
                            height = h;
                        }
                    }
                    
                }
                
                // Adds this node's own level, so the result is never below 1.
                height = height + 1;
                return height;
            }
        }
    }

    /// <summary>
    /// Report Tree - used to keep track in GUI
    /// </summary>
    [Serializable()]
    public class ReportTree
    {
        public enum ReportSide { Row, Column }
        private List<ReportTreeElement> treeElements;
        private ReportSide side;
        [Serializable()]
        public class ReportTreeElement
        {
            private int elementLevel;
            private int objectLevel;
            private ReportSide side;
            private List<ReportTreeElement> treeElements;
            private ReportRequest.xml.ReportGroups reportGroupsObject;

            public int ElementLevel
            {
                get
                {
                    return elementLevel;
                }
                set
                {
                    elementLevel = value;
                }
            }
            public int ObjectLevel
            {
                get
                {
                    return objectLevel;
                }
                set
                {
                    objectLevel = value;
                }
            }
            public ReportSide Side
            {
                get
                {
                    return side;
                }
                set
                {
                    side = value;
                }
            }
            public List<ReportTreeElement> TreeElements
            {
                get
                {
                    if (treeElements == null)
                    {
                        treeElements = new List<ReportTreeElement>();
                    }
                    return treeElements;
                }
            }
            public ReportRequest.xml.ReportGroups ReportGroupsObject
            {
                get
                {
                    return reportGroupsObject;
                }
                set
                {
                    reportGroupsObject = value;
                }
            }

            public String GetElementExpression()
            {
                return GetElementExpression("");
            }
            /// <summary>
            /// Joins Side, the added text and, for a positive level, the level plus a "sub" prefix.
            /// Example: Row, "" and level 2 give "subRow2"; at level 0 or below the result is just
            /// "Row".
            /// </summary>
            public String GetElementExpression(String _textToAdd)
            {
                string temp = "";
                temp += Side.ToString();
                temp += _textToAdd;
                if (ElementLevel > 0)
                {
                    temp += ElementLevel.ToString();
                    temp = "sub" + temp;
                }
                return temp;
            }
            /// <summary>
            /// Searches the children before this node, so when the same group object sits at
            /// several nodes, the deepest one on the first branch wins. Returns null when nothing
            /// matches.
            /// </summary>
            public ReportTreeElement ReportGroupsInTree(ReportRequest.xml.ReportGroups _groupToFind)
            {
                ReportTreeElement res = null;
                foreach (ReportTreeElement reportTreeElement in TreeElements)
                {
                    res = reportTreeElement.ReportGroupsInTree(_groupToFind);
                    if (res != null)
                    {
                        return res;
                    }
                }
                // The object casts force a reference comparison, which skips any == overload that
                // ReportGroups might define.
                if ((object)this.ReportGroupsObject == (object)_groupToFind)
                {
                    res = this;
                }
                return res;
            }
        }

        public List<ReportTreeElement> TreeElements
        {
            get
            {
                if (treeElements == null)
                {
                    treeElements = new List<ReportTreeElement>();
                }
                return treeElements;
            }
        }
        public ReportSide Side
        {
            get
            {
                return side;
            }
            set
            {
                side = value;
            }
        }

        /// <summary>
        /// Searches each top-level element in order and returns the first match. Returns null when
        /// the list is empty or no element matches.
        /// </summary>
        public ReportTreeElement ReportGroupsInTree(ReportRequest.xml.ReportGroups _groupToFind)
        {
            foreach (ReportTreeElement reportTreeElement in TreeElements)
            {
                ReportTreeElement res = reportTreeElement.ReportGroupsInTree(_groupToFind);
                if (res != null)
                {
                    return res;
                }
            }
            return null;
        }
    }
}
