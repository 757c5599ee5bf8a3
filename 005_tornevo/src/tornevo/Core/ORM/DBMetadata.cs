/*
 * Holds the database mapping of one ORM class, read once from its ClassAttributes and its property
 * attributes. The constructor decides the table name from the attribute declared directly on the
 * class or from the inherited one. It then locates the Code and Visible properties and records
 * their column names. Property attribute maps are filled lazily through ORMObject.GetOrderedProps
 * and shared in ORMObject's static dictionaries. Relationship lookups load every relationship on
 * first need and filter by this table.
 */
using tornevo.Core.DataTypes;
using tornevo.Core.ORM.Interfaces;
using tornevo.Core.ORM.Model;
using tornevo.Core.Utils;
using System;
using System.Collections.Concurrent;
using System.Linq.Expressions;
using System.Reflection;
using alneria.Connectivity;
using Configuration = tornevo.Core.Configuration;

namespace tornevo.Core.ORM
{
	/// <summary>
	/// Class that contains metadata of an ORM object.
	/// For each type (class) of ORM Object creates one metadata class, where every ORMFIeld is an attribute of Properties
	///
	/// </summary>
	public class DBMetadata
	{

		public static string code_propertyname = "Code";

		public static string visible_propertyname = "Visible";

		public  Type ORMClass { get; set; }

		public const string VersionIdField = "versionid";

		public const string UserIdField = "user_id";

		public string? Table { get; set; }

		public TableTypeEnum TableType { get; set; }

		public string? TableVersions { get; set; }


		public string? IsTableVersionsOf { get; set; }

		public bool IsApiProviderReady { get; set; }

		public const string PrimaryKeySourceSuffix = "_sourceid";

		internal ORMField? PrimaryKey { get; set; }


		internal ORMField? VisibleKey { get; set; }

		public (string table, ORMField key)[] RelTables { get; set; }

		public void SetRelTables()
		{
			RelTables = this.PropertyAttributes.Where(x => x.Value?.ModelAttr?.RelTable != null).Select(x => (x.Value?.ModelAttr.RelTable, this.GetField(x.Key.Name))).ToArray();
		}
		

		public string? PrimaryKeyField{get;set;}

		public string? VisibleKeyField { get; set; }

		public string PrimaryKeySourceField { get => Prefix + PrimaryKeySourceSuffix; }

		public string? Prefix 
		{ 
			// For a key column such as "cust_code" the prefix is "cust" and PrimaryKeySourceField
			// gives "cust_sourceid"; with no key column the prefix is empty, giving "_sourceid".
			get => PrimaryKeyField?.Replace("_code","") ?? ""; 
		}

		private DatabaseKindEnum? databaseKind { get => Configuration.conn?.DatabaseKind; }

		public DBMetadata(Type ormclass)
		{
			this.ORMClass = ormclass;
			
			// The first lookup also finds an attribute on a base class; the second only one
			// declared on this class itself.
			var attrs = Attribute.GetCustomAttribute(ormclass, typeof(Model.ClassAttributes), true);
			var attr2 = Attribute.GetCustomAttribute(ormclass, typeof(Model.ClassAttributes), inherit: false);
			// Without any ClassAttributes the object keeps no table, keys or key fields.
			if (attrs is not Model.ClassAttributes attr)
				return;
			var attr_2 = attr2 as Model.ClassAttributes;
			// Only a directly declared versions-table marker sets the table straight from its
			// TableName and clears TableVersions.
			if (attr_2?.IsVersionsTableOf != null)
			{

				this.IsTableVersionsOf = attr_2.IsVersionsTableOf;
				
				this.Table = attr_2.TableName;
				this.TableVersions = null;
			}
			else
			{
				(string Table, TableTypeEnum TableType) info = attr.GetTableInfo(databaseKind);
				this.Table = info.Table;
				TableType = info.TableType; 
				this.TableVersions = attr_2?.TableVersions;
			}
			// IsApiProviderReady is false unless set on an attribute declared on this class.
			this.IsApiProviderReady = attr_2?.IsApiProviderReady ?? false;
			// Fills ORMObject.ModelAttributes for this class before GetField reads
			// PropertyAttributes.
			ORMObject.GetOrderedProps(ormclass);

			PrimaryKey = GetField(code_propertyname);
			VisibleKey = GetField(visible_propertyname);

			if (this.PrimaryKey?.FieldAttributes is not null) 
				PrimaryKeyField = PrimaryKey.FieldAttributes.Field;
			if(this.VisibleKey?.FieldAttributes is not null)
				VisibleKeyField = VisibleKey.FieldAttributes.Field;

		}

		public List<RelationshipInfo> GetRelsAsReferenced()
		{
			// Relationships are loaded once for all schemas, then filtered by this table.
			if (!ORMObject.Relationships.HasAny(true))
				RelationshipInfo.LoadAllRelationships();

			return RelationshipInfo.GetByReferencedSchema(Table);
		}



		public List<RelationshipInfo> GetRelsAsReferencing()
		{
			if (!ORMObject.Relationships.HasAny(true))
				RelationshipInfo.LoadAllRelationships();


			return RelationshipInfo.GetByReferencingSchema(Table);
		}

		/// <summary>
		/// Returns the defined attributes (both for fields and classes)
		/// using model.cs from static ModelAttributes

		/// </summary>
		public Dictionary<System.Reflection.PropertyInfo, AllAttrs> PropertyAttributes{ 
			get
			{
				if (!ORMObject.ModelAttributes.ContainsKey(ORMClass))
				{
					
					ORMObject.GetOrderedProps(ORMClass);
				}
				return ORMObject.ModelAttributes[ORMClass];
			}
		}

		/// <summary>
		/// Note that common attribute is not used here
		/// </summary>
		public Dictionary<System.Reflection.PropertyInfo, AllAttrsMany> PropertyAttributesMany
		{
			get
			{
				if (!ORMObject.ModelAttributesMany.ContainsKey(ORMClass))
				{
					
					ORMObject.GetOrderedProps(ORMClass);
				}
				return ORMObject.ModelAttributesMany[ORMClass];
			}
		}

		/// <summary>
		/// Reads attributes straight from the selected property rather than from
		/// PropertyAttributes, and fills Value only when an instance is given.
		/// </summary>
		public ORMField? GetField<T>(Expression<Func<T, object>> selector, T obj = null) where T: ORMObject
		{
			var selected = ORMObject.GetProperty(selector);
			var modelAttributes = AllAttrs.GetAllAttrs(selected);
			ORMField ret = new(selected, modelAttributes);
			if(obj != null)
				ret.GetValue(obj);
			return ret;
			
		}

		public (PropertyInfo propInfo,AllAttrs attributes)? GetPairByPropertyName(string propname, bool onlyIfDeclaredInOwnClass)
		{
			(PropertyInfo Key, AllAttrs Value) = this.PropertyAttributes.FirstOrDefault(p => p.Key.Name == propname && (!onlyIfDeclaredInOwnClass || p.Key.DeclaringType == p.Key.ReflectedType));
			return Key != null?(Key,Value):null;
		}

		public PropertyInfo? GetPropertyByName(string propname, bool onlyIfDeclaredInOwnClass)
		{
			var pair = GetPairByPropertyName( propname, onlyIfDeclaredInOwnClass);
			return pair.HasValue ? pair.Value.propInfo : null;
		}
		
		public ORMField? GetField(string propname,ORMObject obj = null)
		{
			var pair = GetPairByPropertyName(propname, false);
			if (pair?.propInfo != null)
			{
				CustomField customField = null;
				// A name starting with "_" is looked up as a custom field on obj, and attached
				// only when that lookup finishes with a non-null field.
				if (propname?.StartsWith("_") ?? false)
				{
					CustomField cusField = null;
					var ret = obj.GetCustomFieldByFieldName(propname);
					if (ret.Finished && (cusField = ret.Object) != null)
					{
						customField = cusField;
					}
				}

				ORMField df = new(pair.Value.propInfo, pair.Value.attributes,customField:customField);
				if (obj != null)
					df.GetValue(obj);
				return df;
			}
			// Null when the class has no property of that name.
			return null;
		}

		
		


	}

}
