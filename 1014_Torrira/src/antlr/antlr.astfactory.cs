namespace antlr
{
	using Hashtable	          = System.Collections.Hashtable;
	
	using AST				  = antlr.collections.AST;
	using ASTArray			  = antlr.collections.impl.ASTArray;
	
	/// <summary>
	/// ASTPair: utility class used for manipulating a pair of ASTs representing a
	/// subtree (root and child).
	/// </summary>
	public class ASTPair
	{
		/// <summary>Make a copy of this ASTPair </summary>
		public virtual ASTPair copy()
		{
			// Shallow copy: both pairs point at the same nodes, so changes to a node show through
			// either one.
			ASTPair tmp = new ASTPair();
			tmp.root  = this.root;
			tmp.child = this.child;
			return tmp;
		}
		
		public override string ToString()
		{
			// A missing root or child prints as "null", e.g. "[A,null]".
			string rootText	 = (root == null)  ? "null" : root.getText();
			string childText = (child == null) ? "null" : child.getText();
			return "[" + rootText + "," + childText + "]";
		}
		public AST root;		// current root of tree
		public AST child;		// current child to which siblings are added
		
		/// <summary>Update child pointer to point to the last sibling of
		/// current child.
		/// </summary>

		public void  advanceChildToEnd()
		{
			// A null child is left as it is. Otherwise it moves to the last sibling so the next
			// node goes after it: with A, B, C the child ends at C.
			if (child != null)
			{
				while (child.getNextSibling() != null)
				{
					child = child.getNextSibling();
				}
			}
		}
	}
}
