/*
 * Two-coordinate value carried in SOAP messages: XmlSerializer writes x and y as unqualified child
 * elements under the urn:geometry type namespace.
 */
using System.Xml.Serialization;
using System.Web.Services.Protocols;

[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:geometry")]
public class Point {
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double x;
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double y;
}
