using System.Collections;

namespace JalvoLia.Drawing {
    public class DataNodeCollection : CollectionBase
    {

        private DataNode ParentNode;

        public DataNodeCollection(DataNode parentNode)
        {
            ParentNode = parentNode;
        }

        public void Add(DataNode item)
        {
            // Every added node gets this list's owner as its parent; a null item throws here
            // before the list changes.
            item.Parent = ParentNode;
            List.Add(item);
        }

        public void Remove(DataNode item)
        {
            List.Remove(item);
        }


        public DataNode this[int index]
        {
            get { return (DataNode)List[index]; }
            set { value.Parent = ParentNode; List[index] = value; }
        }

    }

}
