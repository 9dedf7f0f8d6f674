/*
 * Tree node with name, info, rectangle and child list; childList is null until assigned.
 */
using System.Collections.Generic;
using System.Drawing;
namespace DllBasicStruct  
{
    public class FamilyTreeNode
    { 
        public string name;
        public string info;
        public Rectangle rect;
        public List<FamilyTreeNode> childList;
    }
}
