/*
 * Concrete serializable ReorderableArray of GameObject, usable as a serialized field.
 */
using System;

using Malee;

namespace EscapeSystem
{
	[Serializable] public class GameObjectList : ReorderableArray<UnityEngine.GameObject> { }
}
