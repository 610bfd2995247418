/*
 * Declares a void callback that receives a PoolableObject to handle.
 */
namespace HTMLEngine
{
	internal delegate void ObjectPoolHandler(PoolableObject obj);
}
