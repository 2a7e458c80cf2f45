/*
 * A SOAP client proxy for the MireNia service. Each operation packs its arguments into an object
 * array in a fixed order, sends them as an RPC-style SOAP call through the base protocol class,
 * and returns the first element of the reply cast to string. Search and RoboWindow block until the
 * reply arrives, while each Begin/End pair runs the same call asynchronously. Url must name the
 * server before any call.
 */
namespace MireNia {
	using System.Diagnostics;
	using System.Xml.Serialization;
	using System.Web.Services.Protocols;
	using System;
	using System.Web.Services;
	
	
	/// <summary>
	/// The binding name and the urn:MireNiaService namespace here and on each method must match
	/// what the server expects, or it will not recognise the call; DebuggerStepThrough keeps the
	/// debugger from stepping into these members.
	/// </summary>
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Web.Services.WebServiceBindingAttribute(Name="MireNiaServiceSoap", Namespace="urn:MireNiaService")]
	public class MireNiaService : System.Web.Services.Protocols.SoapHttpClientProtocol {
		
		public MireNiaService() {
			// Default endpoint only; CMireNia always overwrites Url before calling.
			this.Url = "http://localhost/MireNia/MireNia.dll?Handler=Default";
		}
		
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("#Search", RequestNamespace="urn:MireNiaService", ResponseNamespace="urn:MireNiaService")]
		[return: System.Xml.Serialization.SoapElementAttribute("return")]
		public string Search(string bsProject, string bsSentence) {
			// RPC-style call named "Search"; the reply's first element is the XML text that
			// CMireNiaResultEnum.SetData parses.
			object[] results = this.Invoke("Search", new object[] {
                        bsProject,
                        bsSentence});
			return ((string)(results[0]));
		}
		
		/// <summary>
		/// The returned IAsyncResult must be handed to EndSearch to get the reply; the arguments go
		/// in the same order as in Search.
		/// </summary>
		public System.IAsyncResult BeginSearch(string bsProject, string bsSentence, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("Search", new object[] {
                        bsProject,
                        bsSentence}, callback, asyncState);
		}
		
		public string EndSearch(System.IAsyncResult asyncResult) {
			// EndInvoke waits for the call that BeginSearch started, if it has not finished yet. A
			// non-string first element makes the cast throw InvalidCastException, and a null
			// element comes back as null.
			object[] results = this.EndInvoke(asyncResult);
			return ((string)(results[0]));
		}
		
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("#RoboWindow", RequestNamespace="urn:MireNiaService", ResponseNamespace="urn:MireNiaService")]
		[return: System.Xml.Serialization.SoapElementAttribute("return")]
		public string RoboWindow(string bsType, string bsData, string bsData2) {
			// The three arguments go in type, data, data2 order; the reply is the XML for
			// CMireNiaWindow.SetData.
			object[] results = this.Invoke("RoboWindow", new object[] {
                        bsType,
                        bsData,
                        bsData2});
			return ((string)(results[0]));
		}
		
		public System.IAsyncResult BeginRoboWindow(string bsType, string bsData, string bsData2, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("RoboWindow", new object[] {
                        bsType,
                        bsData,
                        bsData2}, callback, asyncState);
		}
		
		/// <summary>
		/// Pairs with BeginRoboWindow and unpacks the reply the same way as RoboWindow.
		/// </summary>
		public string EndRoboWindow(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((string)(results[0]));
		}
	}
}
