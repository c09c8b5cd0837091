/*
 * Converts between IO-Link transaction objects and FDT communication XML, in both directions.
 * ConnectRequest and DisconnectRequest build fixed frames. ConvertTransactionRequest picks a frame
 * by the runtime type of the transaction info and stores it in FieldbusFrameRequest. Replies enter
 * through DeviceConvertTransactionResponse, which dispatches by the same types to Interpret
 * methods. Those methods read the byteArray, errorCode and additionalCode attributes and pass them
 * to SetDataresponse, or record a fatal communication error. GetErrorText turns a finished
 * transaction into a readable message.
 */
using System;
using System.Xml;
using CWBaseDefinitions;
using CWGenericBase;
using SELBERO.DTM.Communication;
using SELBERO.DTM.General;
namespace SELBERO.PROTOCOL.IOLINK.Communication
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class IOLinkXMLConverter : SELBERO.DTM.Communication.BaseXMLConverter
	{
		#region define strings for XMLDocs

		/// <summary>
		/// Every built frame starts with this declaration and the FDT root element with both schema
		/// namespaces. CXML_END closes that root, so each frame body sits between the two.
		/// </summary>
		private const string CXML_START = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" +
			"<FDT xmlns=\"x-schema:FDTIOLinkCommunicationSchema.xml\" " +
			"xmlns:fdt=\"x-schema:FDTDataTypesSchema.xml\">\n";		

		private const string CXML_END	= "</FDT>";		

		/// <summary>
		/// Set once in the constructor and read only by ConnectRequest.
		/// </summary>
		private string m_SystemTag = "";

		#endregion

		#region construction and overloadings

		public IOLinkXMLConverter(string systemtag)
		{
			m_SystemTag = systemtag;
		}

		/// <summary>
		/// Returns the same constant identifier string on every call.
		/// </summary>
		public override string ProtocolId()
		{
			return "2C4CD8B8-D509-4ECB-94A7-019F12569C8B";
		}
		#endregion

		#region Create XMLDocs for connect, disconnect...

		/// <summary>
		/// Example: with system tag "T1" the body is &lt;ConnectRequest systemTag="T1"/&gt;. The
		/// tag is inserted as-is into the attribute.
		/// </summary>
		public override string ConnectRequest()
		{
			string res = CXML_START + 
				"<ConnectRequest systemTag=\"" + 
			m_SystemTag + "\"/>\n" + 
				CXML_END;
			return res;
		}

		/// <summary>
		/// The reference is read from CommModule when the frame is built, so CommModule must be set
		/// by then.
		/// </summary>
		public override string DisconnectRequest()
		{
			string res = CXML_START + 
				"<DisconnectRequest communicationReference=\"" + 
				this.CommModule.CommunicationReference + "\"/>\n" + 
				CXML_END;
			return res;
		}
		#endregion

		#region Connect/Disconnect
		/// <summary>
		/// Both connect and disconnect responses produce null, whatever the arguments are.
		/// </summary>
		public override string ConvertConnectResponse(bool bResult, BaseConnectInfo CInfo) {return null;}
		public override string ConvertDisconnectResponse(bool bResult, BaseConnectInfo CInfo) {return null;}
		#endregion

		#region Errors

		/// <summary>
		/// Picks the format by the runtime type of TInfo. A communication error takes precedence
		/// over an IO-Link error code, and the result is an empty string when neither is set.
		/// Example: a read of index 16, subindex 0, error code 128 and additional code 17 gives
		/// "IoLink Index: 16: ErrorCode: 128 AdditionalCode: 17".
		/// </summary>
		public static string GetErrorText(BaseTransactionInfo TInfo)
		{
			string errtext = "";
			if(TInfo is IOLinkReadTransactionInfo)
			{
				IOLinkReadTransactionInfo ifo = TInfo as IOLinkReadTransactionInfo;

				if(TInfo.CommError!=COMMUNICATION_ERROR.NotSet)
				{
					errtext = "IoLink Index: " + ifo.ReadIndex.ToString();
					// A subindex of 0 is left out of the text.
					if(ifo.ReadSubIndex!=0)
						errtext += " SubIndex: " + ifo.ReadSubIndex.ToString();
					errtext += ": " + ifo.CommError.ToString();
				}
				else if(ifo.IoLinkErrorCode!=0)
				{
					errtext = "IoLink Index: " + ifo.ReadIndex.ToString();
					if(ifo.ReadSubIndex!=0)
						errtext += " SubIndex: " + ifo.ReadSubIndex.ToString();
					errtext += ": ErrorCode: " + ifo.IoLinkErrorCode.ToString() + 
						" AdditionalCode: " + ifo.IoLinkAdditionalCode.ToString();
				}
			}
			else if(TInfo is IOLinkReadProcessDataInfo)
			{
				IOLinkReadProcessDataInfo ifo = TInfo as IOLinkReadProcessDataInfo;

				if(TInfo.CommError!=COMMUNICATION_ERROR.NotSet)
				{
					// Process data has no index, so the direction's text identifies the
					// transaction instead.
					errtext = "IoLink ProcessData Direction: " + ifo.IoLinkDirection.ToString();
					errtext += ": " + ifo.CommError.ToString();
				}
				else if(ifo.IoLinkErrorCode!=0)
				{
					errtext = "IoLink ProcessData Direction: " + ifo.IoLinkDirection.ToString();
					errtext += ": ErrorCode: " + ifo.IoLinkErrorCode.ToString() + 
						" AdditionalCode: " + ifo.IoLinkAdditionalCode.ToString();
				}
			}
			else if(TInfo is IOLinkWriteTransactionInfo)
			{
				IOLinkWriteTransactionInfo ifo = TInfo as IOLinkWriteTransactionInfo;
				if(ifo.CommError!=COMMUNICATION_ERROR.NotSet)
				{
					errtext = "IoLink Index: " + ifo.WriteIndex.ToString();
					if(ifo.WriteSubIndex!=0)
						errtext += " SubIndex: " + ifo.WriteSubIndex.ToString();
					errtext += ": " + ifo.CommError.ToString();
				}
				else if(ifo.IoLinkErrorCode!=0)
				{
					errtext = "IoLink Index: " + ifo.WriteIndex.ToString();
					if(ifo.WriteSubIndex!=0)
						errtext += " SubIndex: " + ifo.WriteSubIndex.ToString();
					errtext += ": ErrorCode: " + ifo.IoLinkErrorCode.ToString() + 
						" AdditionalCode: " + ifo.IoLinkAdditionalCode.ToString();
				}
			}
			else if(TInfo is IOLinkWriteOutputProcessDataInfo)
			{
				IOLinkWriteOutputProcessDataInfo ifo = TInfo as IOLinkWriteOutputProcessDataInfo;
				if(ifo.CommError!=COMMUNICATION_ERROR.NotSet)
				{
					// Output process data carries neither index nor direction, so only the codes
					// are reported.
					errtext = "OutputProcessData: " + ifo.CommError.ToString();
				}
				else if(ifo.IoLinkErrorCode!=0)
				{
					errtext = "OutputProcessData: ErrorCode: " + ifo.IoLinkErrorCode.ToString() + 
						" AdditionalCode: " + ifo.IoLinkAdditionalCode.ToString();
				}
			}
			else
			{
				// Any other transaction type reports only its communication error; IO-Link codes
				// are not read.
				if(TInfo.CommError!=COMMUNICATION_ERROR.NotSet)
					errtext = TInfo.CommError.ToString();
			}

			return errtext;
		}
		#endregion

		#region transactions
		/// <summary>
		/// Returns false without using its arguments.
		/// </summary>
		public override bool ConvertFailedTransactionResponse(BaseTransactionInfo TInfo,	COMMUNICATION_ERROR error)
		{return false;}

		/// <summary>
		/// creates the XML frame for a transaction info
		/// </summary>
		/// <param name="TInfo">The received information about the transaction</param>
		/// <returns>true success and false on error</returns>
		public override bool ConvertTransactionRequest(BaseTransactionInfo TInfo)
		{
			// Stays false for a type not handled below; FieldbusFrameRequest is then left
			// unchanged.
			bool bSendIt = false;
			string XMLFrame = "";

			if(TInfo is IOLinkReadTransactionInfo)
			{
				IOLinkReadTransactionInfo ifo = TInfo as IOLinkReadTransactionInfo;
				XMLFrame = CXML_START;
				// Example: CommRef "7", index 16, subindex 0 gives <ReadRequest
				// communicationReference="7" index="16" subIndex="0"/>.
				XMLFrame += "<ReadRequest " +
					"communicationReference=\"" + ifo.CommRef + "\" " +
					"index=\"" + ifo.ReadIndex.ToString() + "\" " +
					"subIndex=\"" + ifo.ReadSubIndex.ToString() + "\"/>\n";
				XMLFrame += CXML_END;
				ifo.FieldbusFrameRequest = XMLFrame;
				bSendIt = true;
			}
			else if(TInfo is IOLinkWriteTransactionInfo)
			{
				IOLinkWriteTransactionInfo ifo = TInfo as IOLinkWriteTransactionInfo;
				XMLFrame = CXML_START;
				XMLFrame += "<WriteRequest " +
					"communicationReference=\"" + ifo.CommRef + "\" " +
					"index=\"" + ifo.WriteIndex.ToString() + "\" "  +
					"subIndex=\"" + ifo.WriteSubIndex.ToString() +  "\">\n";
				// The request bytes go into the byteArray attribute as the text produced by
				// ConvertByteArrayToString. The read replies are turned back into bytes with
				// ConvertStringToByteArray.
				XMLFrame += "<fdt:CommunicationData byteArray=\"" +
					BaseFunctions.ConvertByteArrayToString(ifo.DataRequest) + "\"/>";
				XMLFrame += "</WriteRequest>";
				XMLFrame += CXML_END;
				ifo.FieldbusFrameRequest = XMLFrame;
				bSendIt = true;
			}
			else if(TInfo is IOLinkReadProcessDataInfo)
			{
				IOLinkReadProcessDataInfo ifo = TInfo as IOLinkReadProcessDataInfo;
				XMLFrame = CXML_START;
				// The direction is written as the text of its ToString, with no further
				// conversion.
				XMLFrame += "<ReadProcessDataRequest " +
					"communicationReference=\"" + ifo.CommRef + "\" " +
					"direction=\"" + ifo.IoLinkDirection.ToString() + "\">\n";
				XMLFrame += "</ReadProcessDataRequest>";
				XMLFrame += CXML_END;
				ifo.FieldbusFrameRequest = XMLFrame;
				bSendIt = true;
			}
			else if(TInfo is IOLinkWriteOutputProcessDataInfo)
			{
				IOLinkWriteOutputProcessDataInfo ifo = TInfo as IOLinkWriteOutputProcessDataInfo;
				XMLFrame = CXML_START;
				// PDValid is written as "1" for true and "0" for false.
				XMLFrame += "<WriteOutputProcessDataRequest " +
					"communicationReference=\"" + ifo.CommRef + "\" " +
					"pdValid=\"" + (ifo.PDValid ? "1" : "0") + "\">\n";
				XMLFrame += "<fdt:CommunicationData byteArray=\"" +
					BaseFunctions.ConvertByteArrayToString(ifo.DataRequest) + "\"/>";
				XMLFrame += "</WriteOutputProcessDataRequest>";
				XMLFrame += CXML_END;
				ifo.FieldbusFrameRequest = XMLFrame;
				bSendIt = true;
			}
			else if(TInfo is IOLinkSubscribeRequestInfo)
			{
				IOLinkSubscribeRequestInfo ifo = TInfo as IOLinkSubscribeRequestInfo;
				XMLFrame = CXML_START;
				// Subscribe and unsubscribe frames carry only the communication reference, with an
				// empty element body.
				XMLFrame += "<SubscribeRequest communicationReference=\"" + ifo.CommRef + "\">\n";
				XMLFrame += "</SubscribeRequest>";
				XMLFrame += CXML_END;
				ifo.FieldbusFrameRequest = XMLFrame;
				bSendIt = true;
			}
			else if(TInfo is IOLinkUnsubscribeRequestInfo)
			{
				IOLinkUnsubscribeRequestInfo ifo = TInfo as IOLinkUnsubscribeRequestInfo;
				XMLFrame = CXML_START;
				XMLFrame += "<UnsubscribeRequest communicationReference=\"" + ifo.CommRef + "\">\n";
				XMLFrame += "</UnsubscribeRequest>";
				XMLFrame += CXML_END;
				ifo.FieldbusFrameRequest = XMLFrame;
				bSendIt = true;
			}
			return bSendIt;
		}


		/// <summary>
		/// base functions returns also the errors, time-outs and abort codes
		/// </summary>
		/// <param name="info">TransactionInfo as waiting class instance</param>
		/// <param name="xmldoc">parsed XML document</param>
		protected override void DeviceConvertTransactionResponse(SELBERO.DTM.Communication.TransactionInfo info, XmlFdtDocument xmldoc) 
		{
			// Types not listed are ignored. Subscribe and unsubscribe replies go to methods that
			// read nothing.
			if(info is IOLinkReadTransactionInfo)
			{	// response to IOLink read
				InterpretIOLinkReadResponse(info as IOLinkReadTransactionInfo, xmldoc);
			}
			else if(info is IOLinkWriteTransactionInfo)
			{	// response to IOLink write
				InterpretIOLinkWriteResponse(info as IOLinkWriteTransactionInfo, xmldoc);
			}
			else if(info is IOLinkReadProcessDataInfo)
			{	// response to IOLink ProcessData read
				InterpretIOLinkReadProcessDataResponse(info as IOLinkReadProcessDataInfo, xmldoc);
			}
			else if(info is IOLinkWriteOutputProcessDataInfo)
			{	// response to IOLink OutputProcessData write
				InterpretIOLinkWriteOutputProcessDataResponse(info as IOLinkWriteOutputProcessDataInfo, xmldoc);
			}
			else if(info is IOLinkSubscribeRequestInfo)
			{	// response to IOLink Subscribe
				InterpretIOLinkSubscribeResponse(info as IOLinkSubscribeRequestInfo, xmldoc);
			}
			else if(info is IOLinkUnsubscribeRequestInfo)
			{	// response to IOLink Unsubscribe
				InterpretIOLinkUnsubscribeResponse(info as IOLinkUnsubscribeRequestInfo, xmldoc);
			}
		}

		/// <summary>
		/// search for the communication reference in an XML transaction document
		/// </summary>
		/// <param name="strXMLTransactionDoc">transaction document</param>
		/// <returns>empty string on error else the communication reference</returns>
		public override string GetCommRefInTransaction(string strXMLTransactionDoc) 
		{ // search for the communication reference
			// The first match wins, in this order: Read, Write, ReadProcessData, AppearedEvents,
			// WriteOutputProcessData, Subscribe, Unsubscribe. The result stays an empty string
			// when none of them has the attribute.
			string sCommRef = "";
			XmlSeeker theSeeker = new XmlSeeker(strXMLTransactionDoc);
			XmlNode node = theSeeker.SelectSingleNode("//x:FDT/x:ReadRequest/@communicationReference");
			if(node==null)
			{ // try other requests
				node = theSeeker.SelectSingleNode("//x:FDT/x:WriteRequest/@communicationReference");
				if(node==null)
				{
					node = theSeeker.SelectSingleNode("//x:FDT/x:ReadProcessDataRequest/@communicationReference");
					if(node==null)
					{
						node = theSeeker.SelectSingleNode("//x:FDT/x:AppearedEventsRequest/@communicationReference");
						if(node==null)
						{
							node = theSeeker.SelectSingleNode("//x:FDT/x:WriteOutputProcessDataRequest/@communicationReference");
							if(node==null)
								node = theSeeker.SelectSingleNode("//x:FDT/x:SubscribeRequest/@communicationReference");
							if(node==null)
								node = theSeeker.SelectSingleNode("//x:FDT/x:UnsubscribeRequest/@communicationReference");
						}
					}
				}
			}
			if(node!=null)
				sCommRef = node.InnerXml;
			return sCommRef;
		}

		/// <summary>
		/// gets the CommunicationError from the XML buffer
		/// </summary>
		/// <param name="xmldoc">the XMLDocument</param>
		/// <param name="nsmgr">the XMLNameSpaceManager</param>
		/// <returns>the communciationerror</returns>
		private COMMUNICATION_ERROR GetCommError(XmlDocument xmldoc, XmlNamespaceManager nsmgr)
		{
			// Stays NotSet when the document has no CommunicationError attribute. Any value not
			// listed maps to NoService. The namespace manager must resolve both the x and fdt
			// prefixes.
			COMMUNICATION_ERROR commdata = COMMUNICATION_ERROR.NotSet;
			XmlAttribute commerr = (XmlAttribute)xmldoc.SelectSingleNode("//x:FDT/fdt:" +
				"CommunicationError/@communicationError",nsmgr);
			if(commerr!=null)
			{
				switch(commerr.InnerText)
				{
					case "abort"								: commdata = COMMUNICATION_ERROR.Aborted; break;
					case "busy"									: commdata = COMMUNICATION_ERROR.Busy; break;
					case "invalidCommunicationReference"		: commdata = COMMUNICATION_ERROR.InvalidCommRef; break;
					case "noConnection"							: commdata = COMMUNICATION_ERROR.NoConnection; break;
					case "noParallelServices"					: commdata = COMMUNICATION_ERROR.NoParallelServices; break;
					case "noPendingRequest"						: commdata = COMMUNICATION_ERROR.NoPendingRequests; break;
					case "noService"							: commdata = COMMUNICATION_ERROR.NoService; break;
					case "timeout"								: commdata = COMMUNICATION_ERROR.Timeout; break;
					case "dtmSpecific"							: commdata = COMMUNICATION_ERROR.Specific; break;
					default										: commdata = COMMUNICATION_ERROR.NoService; break;
				}
			}
			return commdata;
		}
		
		#region interpret responses from HW
			
		/// <summary>
		/// All three attributes must be present; a missing one records a fatal error and skips the
		/// rest. A code that is present but not an integer stays 0, and parsing goes on.
		/// </summary>
		private void InterpretIOLinkReadProcessDataResponse(IOLinkReadProcessDataInfo info,
			XmlFdtDocument xmldoc)
		{
			try
			{
				#region get data
				string strFrame = "";
				int iErrorCode = 0;
				int iAdditionalcode = 0;
				bool bOnError = false;
				XmlAttribute xmlAttr = null;
				
				#region data
				// Each step runs only while the steps before it found their attribute. The first
				// failure therefore decides the error message.
				if(!bOnError)
				{
					xmlAttr = xmldoc.SelectSingleNode("//x:FDT/x:ReadProcessDataResponse/" +
						"fdt:CommunicationData/@byteArray") as XmlAttribute;
					if(xmlAttr!=null)
						strFrame = xmlAttr.Value;
					else
					{
						SetFatalCommunicationError(info,"IOLinkXMLConverter->InterpretIOLinkReadProcessDataResponse: fdt:CommunicationData->byteArray not found.");
						bOnError = true;
					}
				}
				#endregion

				#region ErrorCode
				if(!bOnError)
				{
					xmlAttr = xmldoc.SelectSingleNode("//x:FDT/x:ReadProcessDataResponse/" +
						"@errorCode") as XmlAttribute;
					if(xmlAttr!=null)
					{
						// A failed conversion only clears xmlAttr; iErrorCode keeps 0 and no error
						// is recorded.
						try{iErrorCode = System.Convert.ToInt32(xmlAttr.Value);}
						catch(Exception){xmlAttr=null;}
					}
					else
					{
						SetFatalCommunicationError(info,"IOLinkXMLConverter->InterpretIOLinkReadProcessDataResponse: errorCode not found.");
						bOnError = true;
					}
				}
				#endregion

				#region additionalcode
				if(!bOnError)
				{
					xmlAttr = xmldoc.SelectSingleNode("//x:FDT/x:ReadProcessDataResponse/" +
						"@additionalCode") as XmlAttribute;
					if(xmlAttr!=null)
					{
						try{iAdditionalcode = System.Convert.ToInt32(xmlAttr.Value);}
						catch(Exception){xmlAttr=null;}
					}

					else
					{
						SetFatalCommunicationError(info,"IOLinkXMLConverter->InterpretIOLinkReadProcessDataResponse: additionalCode not found.");
						bOnError = true;
					}
				}
				#endregion
				#endregion

				// Example: byteArray present, errorCode "0" and additionalCode "5" give
				// SetDataresponse(bytes, 0, 5).
				if(!bOnError)
					info.SetDataresponse(BaseFunctions.ConvertStringToByteArray(strFrame),iErrorCode,iAdditionalcode);
			}
			catch(Exception e)
			{
				// Any other exception, including one from ConvertStringToByteArray, becomes a
				// fatal error that carries the exception message.
				SetFatalCommunicationError(info,"IOLinkXMLConverter->InterpretIOLinkReadProcessDataResponse Exception: " + e.Message);
			}
		}

		/// <summary>
		/// There is no data payload, only the two codes. A non-integer errorCode is fatal, while a
		/// non-integer additionalCode stays 0.
		/// </summary>
		private void InterpretIOLinkWriteOutputProcessDataResponse(IOLinkWriteOutputProcessDataInfo info,
			XmlFdtDocument xmldoc)
		{
			try
			{
				#region get data
				int iErrorCode = 0;
				int iAdditionalcode = 0;
				bool bOnError = false;
				XmlAttribute xmlAttr = null;
				
				#region ErrorCode
				if(!bOnError)
				{
					xmlAttr = xmldoc.SelectSingleNode("//x:FDT/x:WriteOutputProcessDataResponse/" +
						"@errorCode") as XmlAttribute;
					if(xmlAttr!=null)
					{
						try{iErrorCode = System.Convert.ToInt32(xmlAttr.Value);}
						catch(Exception e)
						{
							SetFatalCommunicationError(info,"IOLinkXMLConverter->InterpretIOLinkWriteOutputProcessDataResponse (convert errorCode): " + e.Message);
							bOnError = true;
						}
					}
					else
					{
						SetFatalCommunicationError(info,"IOLinkXMLConverter->InterpretIOLinkWriteOutputProcessDataResponse: errorCode not found.");
						bOnError = true;
					}
				}
				#endregion

				#region additionalcode
				if(!bOnError)
				{
					xmlAttr = xmldoc.SelectSingleNode("//x:FDT/x:WriteOutputProcessDataResponse/" +
						"@additionalCode") as XmlAttribute;
					if(xmlAttr!=null)
					{
						try{iAdditionalcode = System.Convert.ToInt32(xmlAttr.Value);}
						catch(Exception){xmlAttr=null;}
					}

					else
					{
						SetFatalCommunicationError(info,"IOLinkXMLConverter->InterpretIOLinkWriteOutputProcessDataResponse: additionalCode not found.");
						bOnError = true;
					}
				}
				#endregion
				#endregion

				if(!bOnError)
					info.SetDataresponse(iErrorCode,iAdditionalcode);
			}
			catch(Exception e)
			{
				SetFatalCommunicationError(info,"IOLinkXMLConverter->InterpretIOLinkWriteOutputProcessDataResponse Exception: " + e.Message);
			}
		}

		/// <summary>
		/// Same three attributes as the process data read, but each failure returns at once. Here a
		/// non-integer code in either attribute is fatal.
		/// </summary>
		private void InterpretIOLinkReadResponse(IOLinkReadTransactionInfo info,
			XmlFdtDocument xmldoc)
		{
			try
			{
				#region get data
				string strFrame = "";
				int iErrorCode = 0;
				int iAdditionalcode = 0;

				#region data
				XmlAttribute xmlAttr = null;
				xmlAttr = xmldoc.SelectSingleNode("//x:FDT/x:ReadResponse/" +
					"fdt:CommunicationData/@byteArray") as XmlAttribute;
				if(xmlAttr!=null)
					strFrame = xmlAttr.Value;
				else
				{
					SetFatalCommunicationError(info,"IOLinkXMLConverter->InterpretIOLinkReadResponse: fdt:CommunicationData->byteArray not found.");
					return;
				}
				#endregion

				#region ErrorCode
				xmlAttr = xmldoc.SelectSingleNode("//x:FDT/x:ReadResponse/" +
					"@errorCode") as XmlAttribute;
				if(xmlAttr!=null)
				{
					try{iErrorCode = System.Convert.ToInt32(xmlAttr.Value);}
					catch(Exception e)
					{
						SetFatalCommunicationError(info,"IOLinkXMLConverter->InterpretIOLinkReadResponse (convert errorCode): " + e.Message);
						return;
					}
				}
				else
				{
					SetFatalCommunicationError(info,"IOLinkXMLConverter->InterpretIOLinkReadResponse: errorCode not found.");
					return;
				}
				#endregion

				#region additionalcode
				xmlAttr = xmldoc.SelectSingleNode("//x:FDT/x:ReadResponse/" +
					"@additionalCode") as XmlAttribute;
				if(xmlAttr!=null)
				{
					try{iAdditionalcode = System.Convert.ToInt32(xmlAttr.Value);}
					catch(Exception e)
					{
						SetFatalCommunicationError(info,"IOLinkXMLConverter->InterpretIOLinkReadResponse (convert additionalCode): " + e.Message);
						return;
					}
				}
				else
				{
					SetFatalCommunicationError(info,"IOLinkXMLConverter->InterpretIOLinkReadResponse: additionalCode not found.");
					return;
				}
				#endregion
				#endregion

				// Reached only when all three attributes were found and both codes parsed.
				info.SetDataresponse(BaseFunctions.ConvertStringToByteArray(strFrame),iErrorCode,iAdditionalcode);
			}
			catch(Exception e)
			{
				SetFatalCommunicationError(info,"IOLinkXMLConverter->InterpretIOLinkReadResponse Exception: " + e.Message);
			}
		}

		/// <summary>
		/// Nothing is read from the reply; the info object is left as it is.
		/// </summary>
		private void InterpretIOLinkSubscribeResponse(IOLinkSubscribeRequestInfo info,
			XmlFdtDocument xmldoc)
		{
		}

		/// <summary>
		/// Nothing is read from the reply; the info object is left as it is.
		/// </summary>
		private void InterpretIOLinkUnsubscribeResponse(IOLinkUnsubscribeRequestInfo info,
			XmlFdtDocument xmldoc)
		{
		}
		
		/// <summary>
		/// Both codes must be present and be integers; either failure records a fatal error. No
		/// payload is read.
		/// </summary>
		private void InterpretIOLinkWriteResponse(IOLinkWriteTransactionInfo info,
			XmlFdtDocument xmldoc)
		{
			try
			{
				#region get data
				int iErrorCode = 0;
				int iAdditionalcode = 0;
				bool bOnError = false;
				XmlAttribute xmlAttr = null;
				
				#region ErrorCode
				if(!bOnError)
				{
					xmlAttr = xmldoc.SelectSingleNode("//x:FDT/x:WriteResponse/" +
						"@errorCode") as XmlAttribute;
					if(xmlAttr!=null)
					{
						try{iErrorCode = System.Convert.ToInt32(xmlAttr.Value);}
						catch(Exception e)
						{
							SetFatalCommunicationError(info,"IOLinkXMLConverter->InterpretIOLinkWriteResponse (convert errorCode): " + e.Message);
							bOnError = true;
						}
					}
					else
					{
						SetFatalCommunicationError(info,"IOLinkXMLConverter->InterpretIOLinkWriteResponse: errorCode not found.");
						bOnError = true;
					}
				}
				#endregion

				#region additionalcode
				if(!bOnError)
				{
					xmlAttr = xmldoc.SelectSingleNode("//x:FDT/x:WriteResponse/" +
						"@additionalCode") as XmlAttribute;
					if(xmlAttr!=null)
					{
						try{iAdditionalcode = System.Convert.ToInt32(xmlAttr.Value);}
						catch(Exception e)
						{
							SetFatalCommunicationError(info,"IOLinkXMLConverter->InterpretIOLinkWriteResponse (convert additionalCode): " + e.Message);
							bOnError = true;
						}
					}
					else
					{
						SetFatalCommunicationError(info,"IOLinkXMLConverter->InterpretIOLinkWriteResponse: additionalCode not found.");
						bOnError = true;
					}
				}
				#endregion
				#endregion

				// Only a clean parse of both codes reaches SetDataresponse.
				if(!bOnError)
					info.SetDataresponse(iErrorCode,iAdditionalcode);
			}
			catch(Exception e)
			{
				SetFatalCommunicationError(info,"IOLinkXMLConverter->InterpretIOLinkWriteResponse Exception: " + e.Message);
			}
		}
		#endregion

		#region not yet needed
		/// <summary>
		/// Always returns null; no channel request is turned into a transaction here.
		/// </summary>
		public override BaseTransactionInfo ConvertTransactionRequest(CWGenericBase.CWChannel channel, 
			string invokeId, string strXMLDoc) {return null;}
 
		/// <summary>
		/// Always returns false, whatever the transaction is.
		/// </summary>
		public override bool ConvertTransactionResponse(BaseTransactionInfo TInfo) {return false;}
		#endregion
		#endregion
	}
}
