/*
 * A typed collection of RectangleF values, built on CollectionBase, that raises FieldsChanged when
 * its contents change. Single-item changes go through List, whose hooks check the type and fire
 * the event. AddRange writes to InnerList directly and raises the event once by itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Collections;

namespace VelmeTro.Framework.StageViewer
{
    public class FieldsCollection : CollectionBase
    {
        #region FieldsCollection

        /// <summary>The type of the elements (RectangleF)</summary> 
        private Type typeOfRectangleF = typeof(RectangleF);

        #endregion

        #region Indexer

        public RectangleF this[int index]
        {
            get { return (RectangleF)(this.List[index]); }
            set { List[index] = value; }
        }

        #endregion

        #region Methods

        public int Add(RectangleF value)
        {
            return List.Add(value);
        }

        public void AddRange(RectangleF[] range)
        {
            if (range != null)
            {
                // InnerList skips OnValidate and the insert hooks, so one event is raised for the
                // whole range, and none for an empty or null range.
                this.InnerList.AddRange(range);
                if (range.Length > 0)
                {
                    OnFieldsChanged();
                }
            }
        }

        public void AddRange(FieldsCollection range)
        {
            if (range != null)
            {
                this.InnerList.AddRange(range);
                if (range.Count > 0)
                {
                    OnFieldsChanged();
                }
            }
        }

        public int IndexOf(RectangleF value)
        {
            return List.IndexOf(value);
        }

        public void Insert(int index, RectangleF value)
        {
            List.Insert(index, value);
        }

        public void Remove(RectangleF value)
        {
            // CollectionBase throws ArgumentException when the value is not in the list.
            List.Remove(value);
        }

        public bool Contains(RectangleF value)
        {
            return List.Contains(value);
        }

        public RectangleF[] ToArray()
        {
            RectangleF[] r = new RectangleF[List.Count];
            List.CopyTo(r, 0);
            return r;
        }

        public void CopyTo(RectangleF[] array, int index)
        {
            ((ICollection)this).CopyTo(array, index);
        }

        #endregion

        #region Events
        public event EventHandler FieldsChanged;
        #endregion

        #region Overrides

        protected override void OnValidate(Object value)
        {
            // The type must match exactly; a null value fails at GetType before the base check
            // runs.
            if (value.GetType() != this.typeOfRectangleF)
                throw new ArgumentException("value must be of type RectangleF.");
            base.OnValidate(value);
            // OnValidate runs for Add, Insert, Remove, RemoveAt and indexer sets. An Add or a
            // removal therefore raises FieldsChanged twice, here and in its completion hook, while
            // a set raises it once and Clear raises none.
            OnFieldsChanged();
        }

        protected override void OnInsertComplete(int index, Object value)
        {
            base.OnInsertComplete(index, value);
            OnFieldsChanged();
        }

        protected override void OnRemoveComplete(int index, Object value)
        {
            base.OnRemoveComplete(index, value);
            OnFieldsChanged();
        }

        protected void OnFieldsChanged()
        {
            // Subscribers are called synchronously on the thread that changed the collection.
            if (FieldsChanged != null)
            {
                FieldsChanged(this, System.EventArgs.Empty);
            }
        }
        #endregion
    }
}
