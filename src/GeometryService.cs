/*
 * Declares the abstract SOAP contract for GeometrySoapBinding: one document-literal operation that
 * takes two Point elements and returns a double, with a subclass supplying the body.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.ComponentModel;

[System.Web.Services.WebServiceBindingAttribute(Name="GeometrySoapBinding", Namespace="urn:geometry")]
public abstract class GeometryService : System.Web.Services.WebService {

    /// <summary>
    /// Wrapped style nests dest and orig inside a CalcDistance wrapper element in urn:geometry, and
    /// the result comes back as an unqualified element named return.
    /// </summary>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:geometry#CalcDistance", RequestNamespace="urn:geometry", ResponseNamespace="urn:geometry", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [System.Web.Services.WebMethodAttribute]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public abstract double CalcDistance([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] Point dest, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] Point orig);
}
