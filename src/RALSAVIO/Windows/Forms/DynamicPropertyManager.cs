/*
 * Wraps an object so that property-browsing code sees its properties through replacement
 * descriptors whose visibility and read-only state are resolved per property.
 * DynamicPropertyManager implements ICustomTypeDescriptor. At construction it builds one
 * DynamicPropertyDescriptor per property of the target, merging DynamicBrowsable and
 * DynamicReadOnly attributes over the standard Browsable and ReadOnly ones into a
 * DynamicPropertyCapsule. Every read or write on a descriptor calls back into the manager. The
 * manager raises Before events that may cancel or change the value, performs the access on the
 * target by reflection, and then raises After events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace RALSAVIO.Windows.Forms
{
    /// <summary>
    /// Read once by the DynamicPropertyManager constructor; when present, it replaces any
    /// BrowsableAttribute on the same property.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class DynamicBrowsableAttribute : Attribute
    {
        private bool mBrowsable;

        public DynamicBrowsableAttribute(bool browsable)
        {
            mBrowsable = browsable;
        }

        public bool Browsable
        {
            get { return mBrowsable; }
            set { mBrowsable = value; }
        }
    }

    /// <summary>
    /// Same precedence as DynamicBrowsableAttribute, applied over ReadOnlyAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class DynamicReadOnlyAttribute : Attribute
    {
        private bool mIsReadOnly;

        public DynamicReadOnlyAttribute(bool is_read_only)
        {
            mIsReadOnly = is_read_only;
        }

        public bool IsReadOnly
        {
            get { return mIsReadOnly; }
            set { mIsReadOnly = value; }
        }
    }

    /// <summary>
    /// Holds what a descriptor needs: the name, the component and property types, the merged
    /// attributes, and the DefaultValueAttribute value if there is one.
    /// </summary>
    public class DynamicPropertyCapsule
    {
        private Attribute[] mAttributeArray;
        private Type mComponentType;
        private object mDefaultValue;
        private string mName;
        private Type mPropertyType;

        public DynamicPropertyCapsule()
        {
        }

        public Attribute[] AttributeArray
        {
            get { return mAttributeArray; }
            set { mAttributeArray = value; }
        }

        public Type ComponentType
        {
            get { return mComponentType; }
            set { mComponentType = value; }
        }

        public object DefaultValue
        {
            get { return mDefaultValue; }
            set { mDefaultValue = value; }
        }

        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }

        public Type PropertyType
        {
            get { return mPropertyType; }
            set { mPropertyType = value; }
        }
    }

    /// <summary>
    /// Carries one get or set through the Before and After events; handlers may replace Value or
    /// set Cancel to skip the reflection step.
    /// </summary>
    public class DynamicPropertyEventArgs : EventArgs
    {
        private DynamicPropertyCapsule mDynamicPropertyCapsule;
        private object mValue;
        private bool mCancel;

        public DynamicPropertyEventArgs(DynamicPropertyCapsule dynamic_property_capsule, object value)
        {
            mDynamicPropertyCapsule = dynamic_property_capsule;
            mValue = value;
        }

        public DynamicPropertyCapsule DynamicPropertyCapsule
        {
            get { return mDynamicPropertyCapsule; }
        }

        public object Value
        {
            get { return mValue; }
            set { mValue = value; }
        }

        public bool Cancel
        {
            get { return mCancel; }
            set { mCancel = value; }
        }
    }

    /// <summary>
    /// Stores no value: every get and set goes through the manager, and the component argument is
    /// ignored, so values always come from the manager's target.
    /// </summary>
    public class DynamicPropertyDescriptor : PropertyDescriptor
    {
        private DynamicPropertyManager mDynamicPropertyManager;
        private DynamicPropertyCapsule mDynamicPropertyCapsule;

        /// <summary>
        /// The base class receives the merged attribute array, which is what Attributes and
        /// IsReadOnly see later.
        /// </summary>
        public DynamicPropertyDescriptor(DynamicPropertyManager dynamic_property_manager, DynamicPropertyCapsule dynamic_property_capsule)
            : base(dynamic_property_capsule.Name, dynamic_property_capsule.AttributeArray)
        {
            mDynamicPropertyManager = dynamic_property_manager;
            mDynamicPropertyCapsule = dynamic_property_capsule;
        }

        /// <summary>
        /// Without a default value there is nothing to reset to; otherwise a reset is offered only
        /// while the current value differs from the default.
        /// </summary>
        public override bool CanResetValue(object component)
        {
            if (mDynamicPropertyCapsule.DefaultValue == null)
            {
                return false;
            }
            return !object.Equals(GetValue(component), mDynamicPropertyCapsule.DefaultValue);
        }

        public override Type ComponentType
        {
            get { return mDynamicPropertyCapsule.ComponentType; }
        }

        /// <summary>
        /// If a BeforeGetValue handler sets Cancel, the result is whatever that handler left in
        /// Value, which is null unless it set one.
        /// </summary>
        public override object GetValue(object component)
        {
            DynamicPropertyEventArgs args = new DynamicPropertyEventArgs(mDynamicPropertyCapsule, null);
            mDynamicPropertyManager.OnGetValue(args);
            return args.Value;
        }

        public override bool IsReadOnly
        {
            // True when the merged attributes hold ReadOnlyAttribute.Yes, whether that came from
            // ReadOnly or from DynamicReadOnly.
            get { return Attributes.Matches(ReadOnlyAttribute.Yes); }
        }

        public override Type PropertyType
        {
            get { return mDynamicPropertyCapsule.PropertyType; }
        }

        /// <summary>
        /// Goes through SetValue, so the Before and After set events fire for a reset as well.
        /// </summary>
        public override void ResetValue(object component)
        {
            SetValue(component, mDynamicPropertyCapsule.DefaultValue);
        }

        public override void SetValue(object component, object value)
        {
            DynamicPropertyEventArgs args = new DynamicPropertyEventArgs(mDynamicPropertyCapsule, value);
            mDynamicPropertyManager.OnSetValue(args);
        }

        /// <summary>
        /// Both values null counts as equal; otherwise the value is serialized only when
        /// object.Equals finds it different from the default.
        /// </summary>
        public override bool ShouldSerializeValue(object component)
        {
            object value = GetValue(component);
            if (value == null && mDynamicPropertyCapsule.DefaultValue == null)
            {
                return false;
            }
            return !object.Equals(value, mDynamicPropertyCapsule.DefaultValue);
        }
    }

    public class DynamicPropertyManager : ICustomTypeDescriptor
    {
        public delegate void DynamicPropertyEventHandler(object sender, DynamicPropertyEventArgs e);

        private object mTargetObject;
        private PropertyDescriptor[] mPropertyDescriptorArray;

        public event DynamicPropertyEventHandler BeforeGetValue;
        public event DynamicPropertyEventHandler AfterGetValue;
        public event DynamicPropertyEventHandler BeforeSetValue;
        public event DynamicPropertyEventHandler AfterSetValue;

        /// <summary>
        /// Takes a snapshot of the target's properties once; attribute values changed later are not
        /// seen by these descriptors.
        /// </summary>
        public DynamicPropertyManager(object target_object)
        {
            mTargetObject = target_object;
            List<PropertyDescriptor> descriptorList = new List<PropertyDescriptor>();

            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(mTargetObject))
            {
                DynamicPropertyCapsule capsule = new DynamicPropertyCapsule();
                List<Attribute> attributeList = new List<Attribute>();
                BrowsableAttribute browsable = null;
                DynamicBrowsableAttribute dynamicBrowsable = null;
                ReadOnlyAttribute readOnly = null;
                DynamicReadOnlyAttribute dynamicReadOnly = null;

                // Browsable and ReadOnly attributes of either kind are held back and re-added
                // below once precedence is decided. Every other attribute passes through, and a
                // DefaultValueAttribute also sets the capsule's default.
                foreach (Attribute attribute in property.Attributes)
                {
                    if (attribute is BrowsableAttribute)
                    {
                        browsable = (BrowsableAttribute)attribute;
                    }
                    else if (attribute is DynamicBrowsableAttribute)
                    {
                        dynamicBrowsable = (DynamicBrowsableAttribute)attribute;
                    }
                    else if (attribute is ReadOnlyAttribute)
                    {
                        readOnly = (ReadOnlyAttribute)attribute;
                    }
                    else if (attribute is DynamicReadOnlyAttribute)
                    {
                        dynamicReadOnly = (DynamicReadOnlyAttribute)attribute;
                    }
                    else
                    {
                        attributeList.Add(attribute);
                        if (attribute is DefaultValueAttribute)
                        {
                            capsule.DefaultValue = ((DefaultValueAttribute)attribute).Value;
                        }
                    }
                }

                // A DynamicBrowsable attribute wins over a standard one; if neither is present, no
                // Browsable attribute is added.
                if (dynamicBrowsable != null)
                {
                    if (dynamicBrowsable.Browsable)
                    {
                        attributeList.Add(BrowsableAttribute.Yes);
                    }
                    else
                    {
                        attributeList.Add(BrowsableAttribute.No);
                    }
                }
                else if (browsable != null)
                {
                    attributeList.Add(browsable);
                }

                // Same precedence for read-only state.
                if (dynamicReadOnly != null)
                {
                    if (dynamicReadOnly.IsReadOnly)
                    {
                        attributeList.Add(ReadOnlyAttribute.Yes);
                    }
                    else
                    {
                        attributeList.Add(ReadOnlyAttribute.No);
                    }
                }
                else if (readOnly != null)
                {
                    attributeList.Add(readOnly);
                }

                capsule.AttributeArray = attributeList.ToArray();
                capsule.ComponentType = property.ComponentType;
                capsule.Name = property.Name;
                capsule.PropertyType = property.PropertyType;

                descriptorList.Add(new DynamicPropertyDescriptor(this, capsule));
            }

            mPropertyDescriptorArray = descriptorList.ToArray();
        }

        public object TargetObject
        {
            get { return mTargetObject; }
        }

        /// <summary>
        /// BeforeGetValue runs first. Unless it cancels, the reflection read follows and overwrites
        /// any Value the Before handler set, and then AfterGetValue runs and may replace the
        /// result.
        /// </summary>
        public virtual void OnGetValue(DynamicPropertyEventArgs e)
        {
            if (BeforeGetValue != null)
            {
                BeforeGetValue(this, e);
            }
            if (!e.Cancel)
            {
                PropertyInfo info = mTargetObject.GetType().GetProperty(e.DynamicPropertyCapsule.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty);
                e.Value = info.GetValue(mTargetObject, null);
                if (AfterGetValue != null)
                {
                    AfterGetValue(this, e);
                }
            }
        }

        /// <summary>
        /// BeforeSetValue may change e.Value before it is written or cancel the write;
        /// AfterSetValue runs only when the write happened.
        /// </summary>
        public virtual void OnSetValue(DynamicPropertyEventArgs e)
        {
            if (BeforeSetValue != null)
            {
                BeforeSetValue(this, e);
            }
            if (!e.Cancel)
            {
                mTargetObject.GetType().GetProperty(e.DynamicPropertyCapsule.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.SetProperty).SetValue(mTargetObject, e.Value, null);
                if (AfterSetValue != null)
                {
                    AfterSetValue(this, e);
                }
            }
        }

        /// <summary>
        /// This and the following members ask TypeDescriptor about the manager itself with
        /// noCustomTypeDesc set to true, so TypeDescriptor does not call back into this class's own
        /// ICustomTypeDescriptor methods.
        /// </summary>
        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// The attributes filter is not applied: every call returns a new collection over the same
        /// descriptors, including those marked not browsable.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return new PropertyDescriptorCollection(mPropertyDescriptorArray);
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return GetProperties(null);
        }

        /// <summary>
        /// Returns the manager rather than the target, so the components handed to the descriptors
        /// are the manager; the descriptors ignore them anyway.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }
    }
}
