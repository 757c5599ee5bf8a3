/*
 * Models a person-type customer stored in the Customers table, extending Customer with name,
 * identification, gender and title fields. Each field is tied to a database column through
 * ModelAttributes. The AFM, FullName and ContactType getters derive their values from
 * CustomerType, with a special case for private individuals.
 */
using System;
using System.Data;
using DaltaVio;
using DaltaVio.ORM;
using DevExpress.XtraGrid;


namespace DaltaVio.Model
{
	/// <summary>
	/// Object that corresponds to database table Customers
	/// </summary>
	[ClassAttributes(TableName="Customers", TableVersions="CustomersVersions", IsApiProviderReady = true)]
	public class Individual : Customer
	{
		/// <summary>
		/// Cloning goes through the copying constructor, so a clone gets exactly what Assign
		/// copies.
		/// </summary>
		public override Customer Clone(){return new Individual(this);}
		public Individual(Customer c){Assign(c, false);}
		public Individual() {}
		public Individual(DataRow row, Dict[] custom) : base(row, custom){}
		public Individual(Dict row, Dict[] custom) : base(row, custom){}

		public bool IsPrivateIndividual {	get { return CustomerType == CustomerTypeEnum.Individual_Private; } }

		string firstName;     [ModelAttributes(Field = "cust_firstname", ApiProvider = APIProviderEnum.Optional, PreviewOrder = -1)]		public string FirstName { get { return firstName; } set { firstName = value; } }
		string lastName;      [ModelAttributes(Field = "cust_lastname", ApiProvider = APIProviderEnum.Optional, PreviewOrder = -1)]		public string LastName { get { return lastName; } set { lastName = value; } }

		string atnumber;	  [ModelAttributes(Field = "cust_atnumber", PreviewOrder = 80)]		public string ATNumber { get { return atnumber; } set { atnumber = value; } }
		string amka;          [ModelAttributes(Field = "cust_amka", PreviewOrder = 70)]				public string AMKA { get { return amka; } set { amka = value; } }
		[ModelAttributes(Field = "cust_afm", ApiProvider = APIProviderEnum.Optional)]
		public override string AFM 
		{
			get 
			{
				// The fallback applies only on read, when the stored AFM is null, empty or
				// whitespace and the customer is a private individual. The setter stores the raw
				// value, so the stored AFM stays blank.
				return (string.IsNullOrWhiteSpace(base.AFM) && IsPrivateIndividual ? DefaultAFM : base.AFM);
			}
			set { base.AFM = value; }
		}

		/// <summary>
		/// Corporate customers show Name. All others join first and last name with a space, so "A"
		/// and "B" give "A B", and two null parts give " ".
		/// </summary>
		public override string FullName { get { return (CustomerType == CustomerTypeEnum.Corporate ? Name : FirstName + " " + LastName); } }

		DevExpress.MailClient.Win.CustomerGender gender;				[ModelAttributes(Field = "cust_gender", PreviewOrder = 50)]		public DevExpress.MailClient.Win.CustomerGender Gender { get { return gender; } set { gender = value; } }
		DevExpress.MailClient.Win.ContactTitle title;					[ModelAttributes(Field = "cust_title", ApiProvider = APIProviderEnum.No, PreviewOrder = -1)]	public DevExpress.MailClient.Win.ContactTitle Title { get { return title; } set { title = value; } }
		public override DevExpress.MailClient.Win.ContactType ContactType 
		{ 
			// The checks run in order: Internal comes before Corporate, which comes before private
			// individual. Only when none of them matches is the result the Gender enum's integer
			// value cast to ContactType.
			get { return (DevExpress.MailClient.Win.ContactType)(Internal ? 3 : CustomerType == CustomerTypeEnum.Corporate ? 2 : IsPrivateIndividual ? 5 : (int)Gender); } 
		}

		string name;										[ModelAttributes(Field = "cust_name", ApiProvider = APIProviderEnum.Optional, PreviewOrder = -1)]		public string Name { get { return name; } set { name = value; } }
		string commercialTitle; 							[ModelAttributes(Field = "cust_commercialTitle", PreviewOrder = 50)]		public string CommercialTitle { get { return commercialTitle; } set { commercialTitle = value; } }
	}
}
