/*
 * Concrete serializable ReorderableArray of BgObjEvent, usable as a serialized field.
 */
using System;

using Malee;

namespace EscapeSystem
{
	[Serializable] public class BgObjEventList : ReorderableArray<BgObjEvent> { }
}
