/// <summary>
/// 表格数据(Table)的列、行、单元格集合：columns 下为 column 元素，rows 下为 row 元素
/// （行与列一样有 width、index、height 属性），cells 下为 cell 元素
/// </summary>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class columns {

    [System.Xml.Serialization.XmlElementAttribute("column")]
    public column[] column { get; set; }
}

[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class rows {

    [System.Xml.Serialization.XmlElementAttribute("row")]
    public column[] row { get; set; }
}

[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class cells {

    [System.Xml.Serialization.XmlElementAttribute("cell")]
    public cell[] cell { get; set; }
}
