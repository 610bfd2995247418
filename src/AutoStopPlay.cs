/*
 * Exposes one public boolean, UsingFileSystemWatcher, as a serialized inspector field.
 */
using UnityEngine;

public class AutoStopPlay : MonoBehaviour
{
	public bool UsingFileSystemWatcher;
}
