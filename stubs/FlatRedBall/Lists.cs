// Stand-in for the FlatRedBall engine (not the engine's code): the engine's lists with the name
// searches the game uses.
using System.Collections.Generic;

namespace FlatRedBall.Math
{
    public class AttachableList<T> : List<T> where T : PositionedObject
    {
        /// <summary>
        /// The first item whose name contains the text, or null.
        /// </summary>
        public T FindWithNameContaining(string text)
        {
            return Find(item => item.Name != null && item.Name.Contains(text));
        }

        /// <summary>
        /// Every item whose name contains the text, in list order.
        /// </summary>
        public AttachableList<T> FindAllWithNameContaining(string text)
        {
            AttachableList<T> found = new AttachableList<T>();
            found.AddRange(FindAll(item => item.Name != null && item.Name.Contains(text)));
            return found;
        }
    }

    public class PositionedObjectList<T> : AttachableList<T> where T : PositionedObject
    {
    }
}
