using System;
using System.Xml.Serialization;

namespace ValleTia.UiUASAdmin
{
    #region UAS_GrantsRoot
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("UAS_Grants", Namespace = "urn:dravevio-robotics-uas-grants", IsNullable = false)]
    public partial class UAS_GrantsRoot
    {

        private UASApplicationGrant[] builtinApplicationGrantsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute("BuiltinApplicationGrants", IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("ApplicationGrant", typeof(UASApplicationGrant), IsNullable = false)]
        public UASApplicationGrant[] BuiltinApplicationGrants
        {
            get
            {
                return builtinApplicationGrantsField;
            }
            set
            {
                builtinApplicationGrantsField = value;
            }
        }
    }
    #endregion

    #region UAS_ApplicationGrantsRoot
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("UAS_Grants", Namespace = "urn:dravevio-robotics-uas-grants", IsNullable = false)]
    public partial class UAS_ApplicationGrantsRoot
    {

        private UASApplicationGrantsGroup[] applicationGrantGroupField;

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("ApplicationGrants", IsNullable = false)]
        public UASApplicationGrantsGroup[] ApplicationGrantGroup
        {
            get
            {
                return this.applicationGrantGroupField;
            }
            set
            {
                this.applicationGrantGroupField = value;
            }
        }
    }
    #endregion

    #region UASApplicationGrantsGroup
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("ApplicationGrants")]
    public partial class UASApplicationGrantsGroup
    {
        private UASApplicationGrant[] applicationGrantsField;


        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ApplicationGrant", IsNullable = false)]
        public UASApplicationGrant[] ApplicationGrants
        {
            get
            {
                return this.applicationGrantsField;
            }
            set
            {
                this.applicationGrantsField = value;
            }
        }
    }
    #endregion


    #region UASApplicationGrant

    /// <summary>
    /// enums for this class
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema = false)]
    public enum UASValueType
    {
        [System.Xml.Serialization.XmlEnumAttribute("typeBoolean")]
        typeBoolean,
        [System.Xml.Serialization.XmlEnumAttribute("typeInteger")]
        typeInteger,
        [System.Xml.Serialization.XmlEnumAttribute("typeList")]
        typeList,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("ApplicationGrant")]
    public partial class UASApplicationGrant
    {

        private UASApplicationGrantListValue listValueField;

        private UASVersion startVersionField;

        private UASVersion endVersionField;

        private string keyField;

        private UASValueType valueTypeField;

        private long minValueField;

        private long maxValueField;

        /// <remarks/>
        public UASApplicationGrantListValue ListValue
        {
            get
            {
                return this.listValueField;
            }
            set
            {
                this.listValueField = value;
            }
        }

        /// <remarks/>
        public UASVersion StartVersion
        {
            get
            {
                return this.startVersionField;
            }
            set
            {
                this.startVersionField = value;
            }
        }

        /// <remarks/>
        public UASVersion EndVersion
        {
            get
            {
                return this.endVersionField;
            }
            set
            {
                this.endVersionField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string key
        {
            get
            {
                return this.keyField;
            }
            set
            {
                this.keyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public UASValueType valueType
        {
            get
            {
                return this.valueTypeField;
            }
            set
            {
                this.valueTypeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long minValue
        {
            get
            {
                return this.minValueField;
            }
            set
            {
                this.minValueField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long maxValue
        {
            get
            {
                return this.maxValueField;
            }
            set
            {
                this.maxValueField = value;
            }
        }
    }
    #endregion

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("ApplicationGrantListValue2")]
    public partial class UASApplicationGrantListValue
    {

        private string[] valueField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Value")]
        public string[] Values
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("ApplicationGrantVersion2")]
    public partial class UASVersion
    {

        private decimal majorField;

        private decimal minorField;

        private decimal revisionField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal Major
        {
            get
            {
                return this.majorField;
            }
            set
            {
                this.majorField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal Minor
        {
            get
            {
                return this.minorField;
            }
            set
            {
                this.minorField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal Revision
        {
            get
            {
                return this.revisionField;
            }
            set
            {
                this.revisionField = value;
            }
        }
    }
}
