/*
 * Concrete web service that answers CalcDistance with the straight-line distance between two
 * points. It repeats the contract's SOAP attributes and ties the binding to GeometryService.wsdl.
 */
using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.ComponentModel;

[System.Web.Services.WebServiceBindingAttribute(Name="GeometrySoapBinding", Namespace="urn:geometry", Location="GeometryService.wsdl")]
[System.Web.Services.WebServiceAttribute(Name="GeometryService", Namespace="urn:geometry")]
public class GeometryServiceImpl : GeometryService {

    [System.Web.Services.WebMethodAttribute]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:geometry#CalcDistance", Binding="GeometrySoapBinding", RequestNamespace="urn:geometry", ResponseNamespace="urn:geometry", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public override double CalcDistance([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] Point dest, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] Point orig) {
        // Euclidean distance, where swapping dest and orig gives the same result because each
        // difference is squared: dest (4,6) and orig (1,2) give sqrt(9+16) = 5. A null dest or
        // orig throws NullReferenceException at the field access.
        return Math.Sqrt(Math.Pow(dest.x - orig.x, 2) + Math.Pow(dest.y - orig.y, 2));
    }
}
