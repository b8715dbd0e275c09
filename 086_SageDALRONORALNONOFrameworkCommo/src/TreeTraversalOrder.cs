/*
 * Orders for visiting tree nodes: parent before, between or after its children, or level by level.
 */
namespace Sage.DALRONO.RALNONO.Framework.Common
{
	public enum TreeTraversalOrder
	{
		Preorder,
		Inorder,
		Postorder,
		Level_order
	}
}
