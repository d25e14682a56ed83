/*
 * Groups a numeric id with one category entry and its leaf entries.
 */
using UnityEngine;
using System.Collections.Generic;

using tdir_cs;

public class TCLSChannel
{
    public uint id;
    public CategoryEntry category;
    public List<LeafEntry> leafs = new List<LeafEntry>();
}
