/*
 * Abstract factory for AST nodes that names the node type it creates.
 */
namespace antlr
{
	using AST				= antlr.collections.AST;

	public abstract class ASTNodeCreator
	{
		abstract public string ASTNodeTypeName {get;}
		abstract public AST Create();
	}
}
