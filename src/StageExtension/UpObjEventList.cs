/*
 * A serializable ReorderableArray of UpObjEvent references, kept in one field.
 */
using System;

using Malee;

namespace StageExtension
{
	[Serializable] public class UpObjEventList : ReorderableArray<EscapeSystem.UpObjEvent> { }
}
