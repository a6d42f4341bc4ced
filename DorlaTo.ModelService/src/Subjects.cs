using System;
using System.Xml.Serialization;

/// <summary>
/// 根据xml生成的subject信息
/// </summary>
[Serializable()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
public class Subjects
{
    /// <summary>
    /// subject列表
    /// </summary>
    private Subject[] subjectField;

    /// <summary>
    /// subject列表
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("Subject")]
    public Subject[] Subject
    {
        get
        {
            return this.subjectField;
        }
        set
        {
            this.subjectField = value;
        }
    }
}

/// <summary>
/// 根据xml生成的subject信息
/// </summary>
[Serializable()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
public class Subject
{

    private string nameField;

    private string imgpathField;

    private string displayField;

    /// <summary>
    /// 课程名
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string name
    {
        get
        {
            return this.nameField;
        }
        set
        {
            this.nameField = value;
        }
    }
    
    /// <summary>
    /// 课程logo路径
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string imgpath
    {
        get
        {
            return this.imgpathField;
        }
        set
        {
            this.imgpathField = value;
        }
    }
    /// <summary>
    /// 展示名字
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string display
    {
        get
        {
            return this.displayField;
        }
        set
        {
            this.displayField = value;
        }
    }
}
