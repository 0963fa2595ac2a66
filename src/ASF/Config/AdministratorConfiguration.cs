/*
 * Data shapes that XmlSerializer binds for administrator settings. They hold an email attribute
 * plus two wrapped lists: allowedAddresses of address elements and allowedDomains of domain
 * elements, each item keeping its text in a value attribute.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace CALRIBEX.ASF.Config
{
	public class AllowedAdministratorAddress
	{
		[XmlAttribute("value")]
		public String Address
		{
			get;
			set;
		}
	}

	public class AllowedAdministratorDomains
	{
		[XmlAttribute("value")]
		public String Domain
		{
			get;
			set;
		}
	}

	///<summary>
	/// Data class containing administrator settings.
	///</summary>
	public class AdministratorConfiguration
	{

		[XmlAttribute("email")]
		public String Email { get; set; }

		[XmlArray("allowedAddresses")]
		[XmlArrayItem("address")]
		public List<AllowedAdministratorAddress> AllowedAddresses { get; set; }

		[XmlArray("allowedDomains")]
		[XmlArrayItem("domain")]
		public List<AllowedAdministratorDomains> AllowedDomains { get; set; }

	}
	
}
