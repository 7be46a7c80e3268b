// Stand-in for AMO (Microsoft.AnalysisServices), which is not served for this platform:
// the collections of the object model. Every item has an ID and a Name and knows its parent.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.AnalysisServices
{
    public interface IItemCollection : IEnumerable
    {
        Type ItemType { get; }
        void Attach(object item);
    }

    public class ModelComponentCollection<T> : IItemCollection, IEnumerable<T> where T : ModelComponent
    {
        private readonly List<T> items = new List<T>();
        internal ModelComponent Owner;

        internal ModelComponentCollection(ModelComponent owner) { Owner = owner; }

        public Type ItemType { get { return typeof(T); } }
        public int Count { get { return items.Count; } }
        public T this[int index] { get { return items[index]; } }
        public T this[string id]
        {
            get
            {
                T item = Find(id);
                if (item == null) throw new ArgumentException(string.Format("'{0}' is not found in the collection.", id));
                return item;
            }
        }

        public T Find(string id) { return items.Find(i => i.ID == id); }
        public T FindByName(string name) { return items.Find(i => i.Name == name); }
        public T GetByName(string name)
        {
            T item = FindByName(name);
            if (item == null) throw new ArgumentException(string.Format("The object with the name '{0}' is not found.", name));
            return item;
        }
        public bool Contains(string id) { return Find(id) != null; }
        public bool ContainsName(string name) { return FindByName(name) != null; }
        public int IndexOf(string id) { return items.FindIndex(i => i.ID == id); }
        public int IndexOfName(string name) { return items.FindIndex(i => i.Name == name); }

        public virtual T Add(string name) { return Add(name, name); }
        public T Add(string name, string id)
        {
            T item = (T)Activator.CreateInstance(typeof(T), true);
            item.Name = name;
            item.ID = id;
            return Add(item);
        }
        public T Add(T item)
        {
            Attach(item);
            return item;
        }
        public void Attach(object item)
        {
            ((T)item).Parent = Owner;
            items.Add((T)item);
        }

        public virtual void Remove(T item)
        {
            items.Remove(item);
            item.Parent = null;
        }
        public void Remove(string id)
        {
            T item = Find(id);
            if (item != null) Remove(item);
        }
        public void Move(T item, int index)
        {
            items.Remove(item);
            items.Insert(Math.Max(0, Math.Min(index, items.Count)), item);
        }
        public void Clear()
        {
            foreach (T item in items.ToArray()) Remove(item);
        }

        public IEnumerator<T> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    public class DataItemCollection : ModelComponentCollection<DataItem>
    {
        internal DataItemCollection(ModelComponent owner) : base(owner) { }
        public new int Add(DataItem item)
        {
            base.Add(item);
            return Count - 1;
        }
    }

    public class CubeDimensionCollection : ModelComponentCollection<CubeDimension>
    {
        internal CubeDimensionCollection(ModelComponent owner) : base(owner) { }

        // Adds the cube dimension of the database dimension with this ID.
        public override CubeDimension Add(string dimensionId)
        {
            Dimension dimension = ((Cube)Owner).Database.Dimensions[dimensionId];
            CubeDimension cd = Add(new CubeDimension { ID = dimension.ID, Name = dimension.Name, DimensionID = dimension.ID });
            foreach (Hierarchy h in dimension.Hierarchies) cd.Hierarchies.Add(new CubeHierarchy { HierarchyID = h.ID });
            return cd;
        }

        // Removing a cube dimension also removes what names it in measure groups and perspectives.
        public override void Remove(CubeDimension item)
        {
            Cube cube = (Cube)Owner;
            foreach (MeasureGroup mg in cube.MeasureGroups)
                foreach (MeasureGroupDimension mgd in new List<MeasureGroupDimension>(mg.Dimensions))
                    if (mgd.CubeDimensionID == item.ID) mg.Dimensions.Remove(mgd);
            foreach (Perspective p in cube.Perspectives)
                foreach (PerspectiveDimension pd in new List<PerspectiveDimension>(p.Dimensions))
                    if (pd.CubeDimensionID == item.ID) p.Dimensions.Remove(pd);
            base.Remove(item);
        }
    }

    public class MeasureGroupAttributeCollection : ModelComponentCollection<MeasureGroupAttribute>
    {
        internal MeasureGroupAttributeCollection(ModelComponent owner) : base(owner) { }
        public override MeasureGroupAttribute Add(string attributeId) { return Add(new MeasureGroupAttribute { AttributeID = attributeId }); }
    }

    public class PerspectiveDimensionCollection : ModelComponentCollection<PerspectiveDimension>
    {
        internal PerspectiveDimensionCollection(ModelComponent owner) : base(owner) { }
        public override PerspectiveDimension Add(string cubeDimensionId) { return Add(new PerspectiveDimension { CubeDimensionID = cubeDimensionId }); }
    }

    public class PerspectiveHierarchyCollection : ModelComponentCollection<PerspectiveHierarchy>
    {
        internal PerspectiveHierarchyCollection(ModelComponent owner) : base(owner) { }
        public override PerspectiveHierarchy Add(string hierarchyId) { return Add(new PerspectiveHierarchy { HierarchyID = hierarchyId }); }
    }

    public class PerspectiveAttributeCollection : ModelComponentCollection<PerspectiveAttribute>
    {
        internal PerspectiveAttributeCollection(ModelComponent owner) : base(owner) { }
        public override PerspectiveAttribute Add(string attributeId) { return Add(new PerspectiveAttribute { AttributeID = attributeId }); }
    }
}
