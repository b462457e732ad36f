/*
 * Keeps an ordered list of DataNode items owned by one node and points the Parent of each item
 * added or assigned by index at that owner. Serialization writes the owner and the items as an
 * array, and the protected constructor reads them back under the same keys.
 */
using System.Collections;
using System.Runtime.Serialization;

namespace JalvoLia.Drawing {
    [System.Serializable()]
    public class DataNodeCollection : CollectionBase, ISerializable
    {

        private DataNode ParentNode;

        public DataNodeCollection(DataNode parentNode)
        {
            ParentNode = parentNode;
        }

        // CollectionBase is not serializable here, so the owner and the items are stored by hand.
        protected DataNodeCollection(SerializationInfo info, StreamingContext context)
        {
            ParentNode = (DataNode)info.GetValue("ParentNode", typeof(DataNode));
            // Filling InnerList directly skips the CollectionBase hooks and leaves each item's
            // Parent as it was deserialized.
            InnerList.AddRange((DataNode[])info.GetValue("Items", typeof(DataNode[])));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ParentNode", ParentNode);
            info.AddValue("Items", InnerList.ToArray(typeof(DataNode)));
        }

        public void Add(DataNode item)
        {
            item.Parent = ParentNode;
            List.Add(item);
        }

        public void Remove(DataNode item)
        {
            // The removed item's Parent is not cleared.
            List.Remove(item);
        }


        public DataNode this[int index]
        {
            get { return (DataNode)List[index]; }
            set { value.Parent = ParentNode; List[index] = value; }
        }

    }

}
