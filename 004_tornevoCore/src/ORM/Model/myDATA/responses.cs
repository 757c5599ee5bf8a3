using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using tornevo.Core.WebRequests.MyData;

namespace tornevo.Core.ORM.Model.myDATA;

[Serializable]
[XmlType(AnonymousType = true)]
[GeneratedCode("xsd", "4.8.9032.0")]
[DebuggerStepThrough]
[DesignerCategory("code")]
[XmlRoot(Namespace = "", IsNullable = false)]
public class ResponseDoc : INotifyPropertyChanged
{
	private ResponseType[] responseField;

	[XmlElement("response")]
	public ResponseType[] response
	{
		get
		{
			return responseField;
		}
		set
		{
			responseField = value;
			RaisePropertyChanged("response");
		}
	}

	public event PropertyChangedEventHandler PropertyChanged;

	protected void RaisePropertyChanged(string propertyName)
	{
		PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
		if (propertyChanged != null)
		{
			propertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
[Serializable]
[GeneratedCode("xsd", "4.8.9032.0")]
[DebuggerStepThrough]
[DesignerCategory("code")]
public class ResponseType : INotifyPropertyChanged, IResponseType
{
	public static readonly string _SchemaVersion = "ResponseType:1.0.8";

	private int indexField;

	private bool indexFieldSpecified;

	private object[] itemsField;

	private ItemsChoiceType[] itemsElementNameField;

	private string statusCodeField;

	private ErrorType[] errorsField;

	public int index
	{
		get
		{
			return indexField;
		}
		set
		{
			indexField = value;
			RaisePropertyChanged("index");
		}
	}

	[XmlIgnore]
	public bool indexSpecified
	{
		get
		{
			return indexFieldSpecified;
		}
		set
		{
			indexFieldSpecified = value;
			RaisePropertyChanged("indexSpecified");
		}
	}

	public object[] Items
	{
		get
		{
			return itemsField;
		}
		set
		{
			itemsField = value;
			RaisePropertyChanged("Items");
		}
	}

	[XmlElement("ItemsElementName")]
	[XmlIgnore]
	public ItemsChoiceType[] ItemsElementName
	{
		get
		{
			return itemsElementNameField;
		}
		set
		{
			itemsElementNameField = value;
			RaisePropertyChanged("ItemsElementName");
		}
	}

	public string statusCode
	{
		get
		{
			return statusCodeField;
		}
		set
		{
			statusCodeField = value;
			RaisePropertyChanged("statusCode");
		}
	}

	public string invoiceUid { get; set; }

	public long? invoiceMark { get; set; }

	public long? paymentMethodMark { get; set; }

	public string qrUrl { get; set; }

	public string authenticationCode { get; set; }

	public long? classificationMark { get; set; }

	public long? cancellationMark { get; set; }

	[XmlElement("receptionEmails", typeof(receptionEmailsType))]
	public receptionEmailsType receptionEmails { get; set; }

	[XmlElement("receptionProviders", typeof(receptionProvidersType))]
	public receptionProvidersType receptionProviders { get; set; }

	[XmlArrayItem("error")]
	public ErrorType[] errors
	{
		get
		{
			return errorsField;
		}
		set
		{
			errorsField = value;
			RaisePropertyChanged("errors");
		}
	}

	public event PropertyChangedEventHandler PropertyChanged;

	protected void RaisePropertyChanged(string propertyName)
	{
		PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
		if (propertyChanged != null)
		{
			propertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
[Serializable]
[GeneratedCode("xsd", "4.8.9032.0")]
[DebuggerStepThrough]
[DesignerCategory("code")]
public class ErrorType : INotifyPropertyChanged
{
	private string messageField;

	private int codeField;

	public string message
	{
		get
		{
			return messageField;
		}
		set
		{
			messageField = value;
			RaisePropertyChanged("message");
		}
	}

	public int code
	{
		get
		{
			return codeField;
		}
		set
		{
			codeField = value;
			RaisePropertyChanged("code");
		}
	}

	public event PropertyChangedEventHandler PropertyChanged;

	protected void RaisePropertyChanged(string propertyName)
	{
		PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
		if (propertyChanged != null)
		{
			propertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
[Serializable]
[GeneratedCode("xsd", "4.8.9032.0")]
[DebuggerStepThrough]
[DesignerCategory("code")]
public class receptionEmailsType : INotifyPropertyChanged
{
	private string[] emailField;

	[XmlElement("email")]
	public string[] email
	{
		get
		{
			return emailField;
		}
		set
		{
			emailField = value;
			RaisePropertyChanged("email");
		}
	}

	public event PropertyChangedEventHandler PropertyChanged;

	protected void RaisePropertyChanged(string propertyName)
	{
		PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
		if (propertyChanged != null)
		{
			propertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
[Serializable]
[GeneratedCode("xsd", "4.8.9032.0")]
[DebuggerStepThrough]
[DesignerCategory("code")]
public class ProviderInfoType : INotifyPropertyChanged
{
	private string[] vATNumberField;

	[XmlElement("VATNumber")]
	public string[] VATNumber
	{
		get
		{
			return vATNumberField;
		}
		set
		{
			vATNumberField = value;
			RaisePropertyChanged("VATNumber");
		}
	}

	public event PropertyChangedEventHandler PropertyChanged;

	protected void RaisePropertyChanged(string propertyName)
	{
		PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
		if (propertyChanged != null)
		{
			propertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
[Serializable]
[GeneratedCode("xsd", "4.8.9032.0")]
[DebuggerStepThrough]
[DesignerCategory("code")]
public class receptionProvidersType : INotifyPropertyChanged
{
	private ProviderInfoType[] providerInfoField;

	[XmlElement("ProviderInfo")]
	public ProviderInfoType[] ProviderInfo
	{
		get
		{
			return providerInfoField;
		}
		set
		{
			providerInfoField = value;
			RaisePropertyChanged("ProviderInfo");
		}
	}

	public event PropertyChangedEventHandler PropertyChanged;

	protected void RaisePropertyChanged(string propertyName)
	{
		PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
		if (propertyChanged != null)
		{
			propertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
