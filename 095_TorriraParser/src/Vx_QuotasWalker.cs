/*
 * Base for visitors over a parsed quotas tree, plus helpers that expand the tree into strata
 * tables. QuotasWalk resets the flags and runs a depth-first pass over quota, operator,
 * parenthesised, question, choice and code nodes. The pass calls the abstract *Walk hooks, mostly
 * after a node's children, and calls QuotaWalk on the root last. Before each hook, line and
 * charPositionInLine are set to that node's position, so a subclass can read Line in its callback.
 * Setting StopWalking suppresses further hooks while descent goes on; setting StopParsing halts
 * descent.
 */
namespace  Torrira.Parser 
{
	using System;
	using System.Collections;
	using System.Data;
        using System.Runtime.CompilerServices;
	using Antlr.Runtime;
	using Antlr.Runtime.Tree;

    public abstract class Vx_QuotasWalker
	{
		private bool hasError = false;
		private bool stopWalking = false, stopParsing = false;
		private int line = 0, charPositionInLine = 0;
		private string errorMessage = "";
		
		public bool HasError 
		{
			get 
			{
				return hasError;
			}
			set
			{
				hasError = value;
			}
		}

		public bool StopWalking
		{
			get { return stopWalking; }
			set { stopWalking = value; }
		}

		public bool StopParsing 
		{
			get { return stopParsing; }
			set { stopParsing = value; }
		}
		
		public string ErrorMessage
		{
			get { return errorMessage; }
			set { errorMessage = value; }
		}

		public int Line
		{
			get { return line; }
		}

		public int CharPositionInLine
		{
			get { return charPositionInLine; }
		}
		
		#region Abstract Methods

		public abstract void QuotaWalk(Antlr.Runtime.Tree.BaseTree _quota);
		public abstract void CrossQuotaWalk(Antlr.Runtime.Tree.BaseTree _quota);
		public abstract void OrQuotaWalk(Antlr.Runtime.Tree.BaseTree _quota);
		public abstract void SimpleQuotaWalk(Antlr.Runtime.Tree.BaseTree _quota);
		public abstract void LPQuotaWalk(Antlr.Runtime.Tree.BaseTree _quota);
		public abstract void LRQuotaWalk(Antlr.Runtime.Tree.BaseTree _quota);
		public abstract void QuotaChoicesWalk(Antlr.Runtime.Tree.BaseTree _arguments);
		public abstract void ListArgumentsWalk(Antlr.Runtime.Tree.BaseTree _listArguments);
		public abstract void GroupArgumentsWalk(Antlr.Runtime.Tree.BaseTree _groupArguments);
		public abstract void GetArgumentWalk(Antlr.Runtime.Tree.BaseTree _argument);		
		/// <summary>
		/// The subclass supplies a question's code data. GetChoiceCount bounds the default code
		/// range 1..n, GetCodeChoice gives the text after 'Q=' in a criterion, and GetCodeLabel
		/// gives the row label.
		/// </summary>
		public abstract int GetChoiceCount(Antlr.Runtime.Tree.BaseTree _question);
		public abstract string GetCodeChoice(Antlr.Runtime.Tree.BaseTree _question, int _code);
		public abstract string GetCodeLabel(Antlr.Runtime.Tree.BaseTree _question, int _code);

		#endregion

		#region Methods

		/// <summary>
		/// Maps trimmed, upper-cased node text to QuotaType. Null nodes, null text and unknown text
		/// all give None, so callers can switch on the result without null checks.
		/// </summary>
		public QuotaType GetQuotaType(Antlr.Runtime.Tree.BaseTree _quota)
		{
			if(_quota != null && _quota.Text != null)
			{
				switch(_quota.Text.Trim().ToUpper())
				{
					case "QUOTA": return QuotaType.QUOTA;
					case "CROSS": return QuotaType.CROSS;
					case "OR": return QuotaType.OR;
					case "LP": return QuotaType.LP;
					case "SIMPLE": return QuotaType.SIMPLE;
					default: return QuotaType.None;
				}
			}
			return QuotaType.None;
		}

		public Antlr.Runtime.Tree.BaseTree GetQuotaByIndex(Antlr.Runtime.Tree.BaseTree _quota, int _index)
		{
			if(GetQuotaType(_quota) == QuotaType.QUOTA)
			{
				if(_index < _quota.ChildCount)
					return (Antlr.Runtime.Tree.BaseTree)_quota.Children[_index];
				return null;
			}
			return null;
		}

		public Antlr.Runtime.Tree.BaseTree GetLPQuota(Antlr.Runtime.Tree.BaseTree _quota)
		{
			if(GetQuotaType(_quota) == QuotaType.LP)
			{
				return (Antlr.Runtime.Tree.BaseTree)_quota.Children[0];
			}
			return null;
		}

		/// <summary>
		/// Choices are the children after index 0, since index 0 is the question name. It returns
		/// null rather than an empty list when there are none, and GetSimpleQuotaStratas uses that
		/// null to fall back to the full code range.
		/// </summary>
		public IList GetQuotaChoices(Antlr.Runtime.Tree.BaseTree _quota)
		{
			if(_quota.ChildCount > 1)
			{
				ArrayList list = new ArrayList();
				for(int i = 1; i < _quota.ChildCount; i++)
				{
					list.Add((Antlr.Runtime.Tree.BaseTree)_quota.Children[i]);
				}
				return list;
			}
			return null;
		}

		/// <summary>
		/// Compares the raw text exactly, without the trim and upper-casing that GetQuotaType
		/// applies.
		/// </summary>
		public ChoiceType GetQuotaChoiceType(Antlr.Runtime.Tree.BaseTree _choice)
		{
			if(_choice.Text == "GROUP")
				return ChoiceType.Group;
			else if(_choice.Text == "LIST")
				return ChoiceType.List;
			return ChoiceType.None;
		}

		public Antlr.Runtime.Tree.BaseTree GetCodeByIndex(Antlr.Runtime.Tree.BaseTree _choice, int _index)
		{
			if(_index < _choice.ChildCount)
				return (Antlr.Runtime.Tree.BaseTree)_choice.Children[_index];
			return null;
		}
		
		/// <summary>
		/// The question name is the first child's text. A null node or one without children gives
		/// an empty string.
		/// </summary>
		public string GetQuestionAlias(Antlr.Runtime.Tree.BaseTree _question)
		{
			if(_question != null && _question.Children != null)
				return _question.Children[0].ToString();
			return "";
		}
		
		#region Strata

		/// <summary>
		/// Columns created by name only hold strings. ROWINDEX is the exception: setting
		/// AutoIncrement makes it an integer column numbered from 0, which NewRow fills and which
		/// serves as the primary key.
		/// </summary>
		public static DataTable CreateDataTableStrata()
		{
			DataTable table = new DataTable();
			DataColumn col = null;
			col = new DataColumn("ROWINDEX");
			col.AutoIncrement = true;
			table.Columns.Add(col);
			col = new DataColumn("Criterion");
			table.Columns.Add(col);
			col = new DataColumn("Label");
			table.Columns.Add(col);
			col = new DataColumn("Quota");
			table.Columns.Add(col);
			col = new DataColumn("Variables");
			table.Columns.Add(col);
			DataColumn[] pk = new DataColumn[1];
			pk[0] = table.Columns["ROWINDEX"];
			table.PrimaryKey = pk;
			return table;
		}
		
		/// <summary>
		/// Reads the operand, which is the first child of a CROSS or OR node. An LP operand gives
		/// the parenthesised strata of its inner definition, a SIMPLE one gives its own strata, and
		/// anything else gives null.
		/// </summary>
		public DataTable GetCrossOrQuotaStratas(Antlr.Runtime.Tree.BaseTree _question)
		{
			Antlr.Runtime.Tree.BaseTree quota = (Antlr.Runtime.Tree.BaseTree)_question.Children[0];
			switch(GetQuotaType(quota))
			{
				case QuotaType.LP:
					return LPQuotaStratas(GetQuotaDefinitionStratas((Antlr.Runtime.Tree.BaseTree)quota.Children[0]));
				case QuotaType.SIMPLE:
					return GetSimpleQuotaStratas(quota);
				default:
					return null;
			}
		}
		
		/// <summary>
		/// Folds a QUOTA node's children from left to right. A SIMPLE or LP child replaces the
		/// accumulated table, while a CROSS or OR child combines it with its operand's strata. For
		/// 'Q1 X Q2', where Q1 has codes 1..2 and Q2 has 1..3, the first child gives 2 rows and the
		/// CROSS gives 2×3 = 6 rows. The result is null when StopParsing is set, the node is not
		/// QUOTA, or a CROSS/OR comes first with nothing to combine.
		/// </summary>
		public DataTable GetQuotaDefinitionStratas(Antlr.Runtime.Tree.BaseTree _quota)
		{
			DataTable result = null;
			DataTable current = null;
			Antlr.Runtime.Tree.BaseTree leaf = null;
			if(!stopParsing && GetQuotaType(_quota) == QuotaType.QUOTA)
			{
				for(int i = 0; i < _quota.ChildCount; i++)
				{
					leaf = (Antlr.Runtime.Tree.BaseTree)_quota.Children[i];
					QuotaType type = GetQuotaType(leaf);
					switch(type)
					{
						case QuotaType.CROSS:
						case QuotaType.OR:
							current = GetCrossOrQuotaStratas(leaf);
							result = CrossOrQuotasStratas(result, current, type);
							break;
						case QuotaType.LP:
							current = GetQuotaDefinitionStratas(GetLPQuota(leaf));
							result = LPQuotaStratas(current);
							break;
						case QuotaType.SIMPLE:
							result = GetSimpleQuotaStratas(leaf);
							break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Builds one table for a SIMPLE node; any other node gives null.
		/// </summary>
		public DataTable GetSimpleQuotaStratas(Antlr.Runtime.Tree.BaseTree _question)
		{
			DataTable result = null;
			
			if(GetQuotaType(_question) == QuotaType.SIMPLE)
			{
				result = CreateDataTableStrata();

				String question = GetQuestionAlias(_question);
				IList choices = GetQuotaChoices(_question);
				if(choices != null)
				{
					for(int i = 0; i < choices.Count; i++)
					{
						// A GROUP becomes a single row covering its range. For example, GROUP(5,9)
						// gives criterion 'Q=#5-#9' and a label made of the labels of 5 and 9
						// joined by ' - '.
						if(GetQuotaChoiceType((Antlr.Runtime.Tree.BaseTree)choices[i]) == ChoiceType.Group)
						{
							// Code texts must parse as integers; otherwise int.Parse throws
							// FormatException, which reaches the caller.
							int from = int.Parse(GetCodeByIndex((Antlr.Runtime.Tree.BaseTree)choices[i], 0).Text);
							int to = int.Parse(GetCodeByIndex((Antlr.Runtime.Tree.BaseTree)choices[i], 1).Text);
							String criterion = question + "=#" + GetCodeByIndex((Antlr.Runtime.Tree.BaseTree)choices[i], 0).Text + "-#" + GetCodeByIndex((Antlr.Runtime.Tree.BaseTree)choices[i], 1).Text;
							String label = GetCodeLabel(_question, from) + " - " + GetCodeLabel(_question, to);

							DataRow row = result.NewRow();
							row["Criterion"] = criterion;
							row["Label"] = label;
							row["Variables"] = question;
							result.Rows.Add(row);
						}
						else if(GetQuotaChoiceType((Antlr.Runtime.Tree.BaseTree)choices[i]) == ChoiceType.List)
						{
							// A LIST reads only its first two codes as an inclusive range, or a
							// single code if there is no second. Reversed bounds are swapped, so
							// LIST(5,3) emits three rows, for 3, 4 and 5.
							int from = int.Parse(GetCodeByIndex((Antlr.Runtime.Tree.BaseTree)choices[i], 0).Text);
							int to = from;
							if(GetCodeByIndex((Antlr.Runtime.Tree.BaseTree)choices[i], 1) != null)
								to = int.Parse(GetCodeByIndex((Antlr.Runtime.Tree.BaseTree)choices[i], 1).Text);
							if(from > to)
							{
								int tmp = from;
								from = to;
								to = tmp;
							}
							for(int j = from; j <= to; j++)
							{
								String criterion = question + "=" + GetCodeChoice(_question, j);
								String label = GetCodeLabel(_question, j);

								DataRow row = result.NewRow();
								row["Criterion"] = criterion;
								row["Label"] = label;
								row["Variables"] = question;
								result.Rows.Add(row);
							}
						}
					}
				}
				else
				{
					// k is read once, giving one row for each code from 1 to k. A GetChoiceCount
					// of 0 or less leaves the table empty.
					for(int i = 1, k = GetChoiceCount(_question); i <= k; i++)
					{
						String criterion = question + "=" + GetCodeChoice(_question, i);
						String label = GetCodeLabel(_question, i);

						DataRow row = result.NewRow();
						row["Criterion"] = criterion;
						row["Label"] = label;
						row["Variables"] = question;
						result.Rows.Add(row);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Takes the Cartesian product: each left row is paired with each right row. Criteria and
		/// labels are joined with ' AND ' for CROSS or ' OR ' for OR, and variables with a comma.
		/// Two rows by three rows give six; an empty side gives an empty table; a null side or any
		/// other operation gives null.
		/// </summary>
		public DataTable CrossOrQuotasStratas(DataTable _left, DataTable _right, QuotaType _operation)
		{
			DataTable table = null;
            
			if(_left != null && _right != null)
			{
				if(_operation == QuotaType.CROSS || _operation == QuotaType.OR)
				{
					string criterion = "";
					string label = "";
					string variables = "";
					string operation = _operation == QuotaType.CROSS ? " AND " : " OR ";
					table = CreateDataTableStrata();
					for(int i = 0; i < _left.Rows.Count; i++)
					{
						for(int j = 0; j < _right.Rows.Count; j++)
						{
							DataRow row = table.NewRow();
							criterion = _left.Rows[i]["Criterion"] + operation + _right.Rows[j]["Criterion"];
							label = _left.Rows[i]["Label"] + operation + _right.Rows[j]["Label"];
							variables = _left.Rows[i]["Variables"] + "," + _right.Rows[j]["Variables"];
							row["Criterion"] = criterion;
							row["Label"] = label;
							row["Variables"] = variables;
							table.Rows.Add(row);
						}
					}
				}
			}
			return table;
		}
		
		/// <summary>
		/// Wraps each row's Criterion, Label and Variables in parentheses, keeping the row count
		/// and order. Null in gives null out.
		/// </summary>
		public DataTable LPQuotaStratas(DataTable _quota)
		{
			DataTable table = null;
			if(_quota != null)
			{
				string criterion = "";
				string label = "";
				string variables = "";
				table = CreateDataTableStrata();
				for(int i = 0; i < _quota.Rows.Count; i++)
				{
					DataRow row = table.NewRow();
					criterion = "(" + _quota.Rows[i]["Criterion"] + ")";
					label = "(" + _quota.Rows[i]["Label"] + ")";
					variables = "(" + _quota.Rows[i]["Variables"] + ")";
					row["Criterion"] = criterion;
					row["Label"] = label;
					row["Variables"] = variables;
					table.Rows.Add(row);
				}
			}
			return table;
		}

		#endregion
		
		/// <summary>
		/// Resets all three flags, including hasError, so an instance can be reused. QuotaWalk runs
		/// after the whole tree, with Line set back to the root.
		/// </summary>
		public void QuotasWalk(Antlr.Runtime.Tree.CommonTree tree)
		{
			hasError = false;
			stopWalking = false;
			stopParsing = false;

			QuotaDefinition(tree);
			line = tree.Line;
			charPositionInLine = tree.CharPositionInLine;

			QuotaWalk(tree);
		}

		/// <summary>
		/// For CROSS and OR, the operand is walked before CrossQuotaWalk or OrQuotaWalk, so hooks
		/// see the operand first. Children with other text are skipped.
		/// </summary>
		public void QuotaDefinition(Antlr.Runtime.Tree.BaseTree tree)
		{
			if(!stopParsing)
			{
				Antlr.Runtime.Tree.BaseTree child = null;
				Antlr.Runtime.Tree.BaseTree sub = null;
				for(int i = 0; i < tree.ChildCount; i++)
				{
					child = (Antlr.Runtime.Tree.BaseTree)tree.Children[i];
					QuotaType type = GetQuotaType(child);
					switch(type)
					{
						case QuotaType.CROSS:
							sub = (Antlr.Runtime.Tree.BaseTree)child.Children[0];
							if(!stopParsing)
								SimpleQuota(sub);
							if(!stopWalking)
							{
								line = child.Line;
								charPositionInLine = child.CharPositionInLine;
								CrossQuotaWalk(child);
							}
							break;
						case QuotaType.OR:
							sub = (Antlr.Runtime.Tree.BaseTree)child.Children[0];
							if(!stopParsing)
								SimpleQuota(sub);
							if(!stopWalking)
							{
								line = child.Line;
								charPositionInLine = child.CharPositionInLine;
								OrQuotaWalk(child);
							}
							break;
						case QuotaType.LP:
							if(!stopParsing)
								LPQuota(child);
							break;
						case QuotaType.SIMPLE:
							if(!stopParsing)
								SimpleQuota(child);
							break;
					}
				}
			}
		}

		private void SimpleQuota(Antlr.Runtime.Tree.BaseTree tree)
		{
			if(!stopParsing)
			{
				// Only SIMPLE nodes take the first branch, and their choices are walked before
				// SimpleQuotaWalk. Any other node goes to LPQuota, which does nothing unless the
				// node is LP.
				if((GetQuotaType(tree) != QuotaType.LP) && (GetQuotaType(tree) == QuotaType.SIMPLE))
				{
					if(!stopParsing)
						QuotaChoices(tree);
					if(!stopWalking)
					{
						line = tree.Line;
						charPositionInLine = tree.CharPositionInLine;
						SimpleQuotaWalk(tree);
					}
				}
				else
				{
					if(!stopParsing)
						LPQuota(tree);
				}
			}
		}
		
		/// <summary>
		/// LP is the only node with hooks on both sides: LPQuotaWalk before the inner definition
		/// and LRQuotaWalk after it. Line is reset to the LP node for the second call because
		/// nested hooks moved it.
		/// </summary>
		private void LPQuota(Antlr.Runtime.Tree.BaseTree tree)
		{
			if((GetQuotaType(tree) == QuotaType.LP) && (!stopParsing))
			{
				if(!stopWalking)
				{
					line = tree.Line;
					charPositionInLine = tree.CharPositionInLine;
					LPQuotaWalk(tree);
				}
				if(!stopParsing)
					QuotaDefinition((Antlr.Runtime.Tree.BaseTree)tree.Children[0]);
				if(!stopWalking)
				{
					line = tree.Line;
					charPositionInLine = tree.CharPositionInLine;
					LRQuotaWalk(tree);
				}
			}
		}

		/// <summary>
		/// QuotaChoicesWalk fires only when the node has at least one choice, after each GROUP or
		/// LIST child has been walked. Children of other kinds are skipped.
		/// </summary>
		private void QuotaChoices(Antlr.Runtime.Tree.BaseTree tree)
		{
			if(!stopParsing)
			{
				if(tree.ChildCount > 1)
				{
					Antlr.Runtime.Tree.BaseTree argument = null;
					for(int i = 1; i < tree.ChildCount; i++)
					{
						argument = (Antlr.Runtime.Tree.BaseTree)tree.Children[i];
						ChoiceType type = GetQuotaChoiceType(argument);
						switch(type)
						{
							case ChoiceType.Group:
								if(!stopParsing)
									GroupArguments(argument);
								break;
							case ChoiceType.List:
								if(!stopParsing)
									ListArguments(argument);
								break;
						}
					}
					if(!stopWalking)
					{
						line = tree.Line;
						charPositionInLine = tree.CharPositionInLine;
						QuotaChoicesWalk(tree);
					}
				}
			}
		}
		
		private void ListArguments(Antlr.Runtime.Tree.BaseTree tree)
		{
			if(!stopParsing)
			{
				if(!stopParsing)
				{
					for(int i = 0; i < tree.ChildCount; i++)
					{
						if(!stopParsing)
							GetArgument((Antlr.Runtime.Tree.BaseTree)tree.Children[i]);
					}
				}
				if(!stopWalking)
				{
					line = tree.Line;
					charPositionInLine = tree.CharPositionInLine;
					ListArgumentsWalk(tree);
				}
			}
		}

		/// <summary>
		/// Visits exactly children 0 and 1, the range bounds, before GroupArgumentsWalk.
		/// </summary>
		private void GroupArguments(Antlr.Runtime.Tree.BaseTree tree)
		{
			if(!stopParsing)
			{
				if(!stopParsing)
					GetArgument((Antlr.Runtime.Tree.BaseTree)tree.Children[0]);
				if(!stopParsing)
					GetArgument((Antlr.Runtime.Tree.BaseTree)tree.Children[1]);
				if(!stopWalking)
				{
					line = tree.Line;
					charPositionInLine = tree.CharPositionInLine;
					GroupArgumentsWalk(tree);
				}
			}
		}

		/// <summary>
		/// Leaf hook that checks both flags itself, so StopWalking set in an earlier code's
		/// callback suppresses the callbacks for the remaining codes.
		/// </summary>
		private void GetArgument(Antlr.Runtime.Tree.BaseTree tree)
		{
			if(!stopParsing && !stopWalking)
			{
				line = tree.Line;
				charPositionInLine = tree.CharPositionInLine;
				GetArgumentWalk(tree);
			}
		}
		
		#endregion

	}
}
