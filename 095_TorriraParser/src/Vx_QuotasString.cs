/*
 * Turns a parsed quotas tree back into a compact text expression by recursion. QuotaDefinition
 * walks a node's children. CROSS and OR children add ' X ' or ' OR ' before their operand, LP
 * children add a nested definition in parentheses, and SIMPLE nodes render their question name
 * followed by their choices. Children with any other text add nothing.
 */
namespace  Torrira.Parser 
{
	using System;
        using System.Runtime.CompilerServices;
	using Antlr.Runtime;
	using Antlr.Runtime.Tree;

    public class Vx_QuotasString
    {
        public static String ConstructQuotas(Antlr.Runtime.Tree.CommonTree tree)
        {
            return QuotaDefinition(tree);
        }

        private static String QuotaDefinition(Antlr.Runtime.Tree.BaseTree tree)
        {
            String currentPath = "";
            Antlr.Runtime.Tree.BaseTree child = null;
            Antlr.Runtime.Tree.BaseTree sub = null;
            for (int i = 0; i < tree.ChildCount; i++)
            {
                child = (Antlr.Runtime.Tree.BaseTree)tree.Children[i];
                switch (child.Text.Trim().ToUpper())
                {
                    case "CROSS":
                        // Only the first child of a CROSS or OR node is rendered. The operator
                        // comes before it, so a CROSS as the first child yields a string starting
                        // with ' X '.
                        sub = (Antlr.Runtime.Tree.BaseTree)child.Children[0];
                        currentPath = currentPath + " X " + SimpleQuota(sub);
                        break;
                    case "OR":
                        sub = (Antlr.Runtime.Tree.BaseTree)child.Children[0];
                        currentPath = currentPath + " OR " + SimpleQuota(sub);
                        break;
                    case "LP":
                        currentPath = currentPath + LPQuota(child);
                        break;
                    case "SIMPLE":
                        currentPath = currentPath + SimpleQuota(child);
                        break;
                }
            }

            return currentPath;
        }

        /// <summary>
        /// The comparison is exact and case-sensitive. A node whose text is exactly SIMPLE renders
        /// as its first child's text plus its choices. Any other node is treated as LP, and its
        /// first child is rendered inside parentheses.
        /// </summary>
        private static String SimpleQuota(Antlr.Runtime.Tree.BaseTree tree)
        {
            String quotaType = tree.Text.Trim();
            if (!quotaType.Equals("LP"))
            {
                if (quotaType.Equals("SIMPLE"))
                {
                    String currentPath = tree.Children[0].ToString();
                    currentPath = currentPath + QuotaChoices(tree);
                    return currentPath;
                }
            }
            return LPQuota(tree);
        }

        private static String LPQuota(Antlr.Runtime.Tree.BaseTree tree)
        {
            return "(" + QuotaDefinition((Antlr.Runtime.Tree.BaseTree)tree.Children[0]) + ")";
        }

        /// <summary>
        /// Children after index 0 are choices, joined by commas inside one pair of parentheses. One
        /// unknown choice discards them all and gives an empty string. For SIMPLE(Q1, LIST(1,2),
        /// GROUP(5,9)) the text appended to 'Q1' is '(#1-#2,[#5-#9])'. With no choices it is empty,
        /// leaving just 'Q1'.
        /// </summary>
        private static String QuotaChoices(Antlr.Runtime.Tree.BaseTree tree)
        {
            String currentPath = "";
            if (tree.ChildCount > 1)
            {
                currentPath = "(";
                Antlr.Runtime.Tree.BaseTree argument = null;
                for (int i = 1; i < tree.ChildCount; i++)
                {
                    argument = (Antlr.Runtime.Tree.BaseTree)tree.Children[i];
                    switch (argument.Text.Trim().ToUpper())
                    {
                        case "LIST":
                            currentPath = currentPath + ListArguments(argument);
                            break;
                        case "GROUP":
                            currentPath = currentPath + GroupArguments(argument);
                            break;
                        default:
                            return "";
                    }
                    currentPath = currentPath + ((i < tree.ChildCount - 1) ? "," : "");
                }
                currentPath = currentPath + ")";
            }

            return currentPath;
        }

        /// <summary>
        /// Each code gets a '#' prefix, and the codes are joined by '-', so LIST(1,2,3) gives
        /// '#1-#2-#3'.
        /// </summary>
        private static String ListArguments(Antlr.Runtime.Tree.BaseTree tree)
        {
            String currentPath = "";
            for (int i = 0; i < tree.ChildCount; i++)
            {
                currentPath = currentPath + GetArgument((Antlr.Runtime.Tree.BaseTree)tree.Children[i]);
                currentPath = currentPath + ((i < tree.ChildCount - 1) ? "-" : "");
            }

            return currentPath;
        }

        /// <summary>
        /// Reads exactly two children, the bounds of the range, and wraps them in brackets.
        /// </summary>
        private static String GroupArguments(Antlr.Runtime.Tree.BaseTree tree)
        {
            return "[" + GetArgument((Antlr.Runtime.Tree.BaseTree)tree.Children[0]) + "-" + GetArgument((Antlr.Runtime.Tree.BaseTree)tree.Children[1]) + "]";
        }

        private static String GetArgument(Antlr.Runtime.Tree.BaseTree tree)
        {
            return "#" + tree.Text;
        }
    }
}
