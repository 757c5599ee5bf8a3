using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Reflection;
using System.ComponentModel;
using DescriptionAttribute = System.ComponentModel.DescriptionAttribute;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using TimeZone = tornevo.Core.API.Utils.TimeZoneHelper;

namespace tornevo.Core.ORM.Model;

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
public class ModelAttributes : DescriptionAttribute, Attributes.IGroupAttributeA
{
  #region Properties

  public DecideFieldSource FieldSource { get; set; }

  /// <summary>
  /// Chains to the parameterless constructor first, so the numeric sentinels are set before field
  /// and description.
  /// </summary>
  public ModelAttributes(string field, string? description = null) : this()
  {
    if (description != null)
      DescriptionValue = description;
    Field = field;
    // A null field sets FieldSource to PropertyName. Field itself stays null.
    if (field == null) FieldSource = DecideFieldSource.PropertyName;
  }



  [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
  private DataSourceKind? bau = null;

  /// <summary>
  /// if is Not default, doesn't use the default, else this is used to indicate the data source
  /// </summary>
  public DataSourceKind? DataSourceKind
  {
    get => bau;
    set => bau = value;
  }

  public RelationshipType RelationshipType { get; set; } = RelationshipType.None;

  public DataProvision DataProvision => ModelPropertyAttribute.ConvertApiProvider(ApiProvider);

  public string ExtraTable { get; set; }

  /// <summary>
  /// Represents the associated field name. 
  /// If the field name is missing (Field is null, empty, or whitespace), 
  /// then the property name itself is used as the field name.
  /// </summary>
  public string Field { get; set; }

  /// <summary>
  /// useful for having an additional description, such as cluster code, company code, etc
  /// </summary>
  public string AdditionalField { get; set; }

  /// <summary>
  /// This is used to get to another entity from a different table and to get the value from a field
  /// This value represents the name of the table of that other entity
  /// </summary>
  public string RelTable { get; set; }

  /// <summary>
  /// For web api result
  /// Indicates the value is not updatable
  /// </summary>
  public bool NonUpdatable { get; set; }

  /// <summary>
  /// nome da funcao que deve ser invocada para obter este valor
  /// </summary>
  public string UnboundFunction { get; set; }

  /// <summary>
  /// used in the orm Dal.cs to order by this property
  /// </summary>
  public int Order { get; set; }

  /// <summary>
  /// In enum ModelWidgets
  /// </summary>
  public int _Widget { get; set; }

  public ModelWidgets Widget => (ModelWidgets)_Widget;

  public int InvokingOrder { get; set; }

  public bool IsCustomField { get; set; }

  public APIProviderEnum ApiProvider { get; set; }

  /// <summary>
  /// Format: 00.00
  /// </summary>
  public string SinceVersion { get; set; }

  public object ApiDefaultValue { get; set; }

  public double ApiDefaultValueDecimal { get; set; }

  public int RoundingDecimals { get; set; }
  public string DisplayFormat { get; set; }
  public double MinNumericValue { get; set; }
  public double MaxNumericValue { get; set; }
  public double Increment { get; set; }

  public bool SensitiveInfo { get; set; }

  public bool NewLine { get; set; }
  public string GroupName { get; set; }
  public string Image { get; set; }
  public bool EditableForInternal { get; set; }
  public bool SaveEnumAsString { get; set; }
  public WidgetAttr WidgetAttributes { get; set; }
  public bool IsURIValue { get; set; }

  public bool HasRelationship => ReferencedEntityType != null;
  public Type? ReferencedEntityType { get; set; }
  public string ReferencedProperty { get; set; }
  public Type ExpectedPropertyType { get; set; }

  /// <summary>
  /// The id is used only once TimezoneType is Custom. Until then the type stays Local.
  /// </summary>
  private string _timeZoneId = "UTC"; //Default to UTC

  private TimeZone.TimeZoneType _timezoneType = TimeZone.TimeZoneType.Local;
  public TimeZone.TimeZoneType TimezoneType
  {
    get => _timezoneType;
    set => _timezoneType = value;
  }

  public string TimeZoneId
  {
    get => _timeZoneId;
    // Setting an id switches the type to Custom. Setting TimezoneType afterwards can switch it
    // back while keeping the id.
    set
    {
      _timeZoneId = value;
      _timezoneType = TimeZone.TimeZoneType.Custom;
    }
  }

  public TimeZoneInfo TimeZoneInfo => TimeZone.GetTimeZoneInfo(_timezoneType, _timeZoneId);
  #endregion Properties

  #region Constructors


  /// <summary>
  /// These sentinels mean "not set". RoundingDecimals -1 means no rounding, and the numeric limits
  /// at the extremes of double mean no bound.
  /// </summary>
  public ModelAttributes() : base()
  {
    RoundingDecimals = -1;
    MinNumericValue = Double.MinValue;
    MaxNumericValue = Double.MaxValue;
    Increment = Double.MinValue;
  }
  #endregion Constructors

  #region Impl / Methods

  /// <summary>
  /// A decimal default of 0 can't be told apart from "unset". It is used only when ApiDefaultValue
  /// is null, and it comes back as a decimal, not a double.
  /// </summary>
  public object GetDefaultValue()
  {
    object responseGet = ApiDefaultValue;
    if (ApiDefaultValue == null && ApiDefaultValueDecimal != 0)
      responseGet = Convert.ToDecimal(ApiDefaultValueDecimal);
    return responseGet;
  }

  /// <summary>
  /// Zero maps to null, so a real default of 0 is reported as "no default".
  /// </summary>
  internal decimal? GetApiDefaultValueDecimal()
  {
    decimal? responseGet;
    if (ApiDefaultValueDecimal == 0)
      responseGet = null;
    else
      responseGet = Convert.ToDecimal(ApiDefaultValueDecimal);
    return responseGet;
  }

  /// <summary>
  /// An explicit Provision on a ModelPropertyAttribute wins over ApiProvider. Default, or any other
  /// subclass, falls back to mapping ApiProvider.
  /// </summary>
  public DataProvision GetProvision()
  {
    if (this is ModelPropertyAttribute modelPropertyAttribute && modelPropertyAttribute.Provision != DataProvision.Default)
    {
      return modelPropertyAttribute.Provision;
    }
    return ModelPropertyAttribute.ConvertApiProvider(ApiProvider);
  }

  /// <summary>
  /// Only DateTime values on DateTime or DateTime? properties are converted. Every other value is
  /// returned as given, and null stays null.
  /// </summary>
  public object? UpdateValue(PropertyInfo prop, object? value)
  {
    if (value == null)
      return null;

    var underlyingType = prop.PropertyType;

    if (underlyingType == typeof(DateTime) || underlyingType == typeof(DateTime?))
      if (value is DateTime dateValue)
        return ConvertDateTime(dateValue);
    return value;
  }

  /// <summary>
  /// Dates that already carry Utc or Local kind are returned untouched. Only Unspecified dates are
  /// read in the configured zone.
  /// </summary>
  private DateTime ConvertDateTime(DateTime date)
  {
    return date.Kind != DateTimeKind.Unspecified ? date :
      TimeZone.ToDateTime(date, TimezoneType, TimeZoneId);
  }

  /// <summary>
  /// Provision checks run before the range checks, so a null value under Never or a value under
  /// OnlyIfPresent reaches the range check. When provision is null it falls back to GetProvision().
  /// </summary>
  public ResultItem ValidateValue<T>(T value, DataProvision? provision, T minValue, T maxValue) where T : IComparable<T>
  {
    provision ??= GetProvision();

    if (provision == DataProvision.Never && value != null)
    {
      return new ResultItem("Value must be null for Never provision.");
    }

    if (provision == DataProvision.Always && value == null)
    {
      return new ResultItem("Value cannot be null for Always provision.");
    }
    var numericValidationResult = ValidateNumericValues(value, minValue, maxValue);
    if (numericValidationResult != null)
    {
      return numericValidationResult;
    }

    return null;
  }

  /// <summary>
  /// v1.8.7 - Alterado para retornar null caso nao queira validar
  /// </summary>
  public ResultItem ValidateNumericValues<T>(IComparable<T> value, T minValue = default, T maxValue = default)
  {
    if (value != null)
    {
      // A minimum of 0 in MinNumericValue counts as "no minimum", the same as Double.MinValue, so
      // a lower bound of exactly zero can't be set through this property.
      if (ReflectionUtils.IsNullOrDefault(minValue))
      {
        if (MinNumericValue == Double.MinValue || MinNumericValue == 0)
          minValue = default;
        else
          minValue = (T)Convert.ChangeType(MinNumericValue, typeof(T));
      }
      // IsNullOrDefault also treats an explicit bound equal to default(T) as absent. For an int, a
      // minValue of 0 is never checked, so -5 passes.
      if (!ReflectionUtils.IsNullOrDefault(minValue) && value.CompareTo(minValue) < 0)
        return new ResultItem($"Value ({value}) cannot be less than the " +
          $"minimum value ({minValue}).");

      // As with the minimum, 0 or Double.MaxValue in MaxNumericValue means "no maximum". A
      // MaxNumericValue of 100 with T = int becomes the bound 100 via Convert.ChangeType.
      if (ReflectionUtils.IsNullOrDefault(maxValue))
      {
        if (MaxNumericValue == Double.MaxValue || MaxNumericValue == 0)
          maxValue = default;
        else
          maxValue = (T)Convert.ChangeType(MaxNumericValue, typeof(T));
      }
      if (!ReflectionUtils.IsNullOrDefault(maxValue) && value.CompareTo(maxValue) > 0)
        return new ResultItem($"Value ({value}) cannot be greater than " +
          $"the maximum value ({maxValue}).");
    }
    return null;
  }

  internal RelationshipType GetRelationshipType()
  {
    if (ReferencedEntityType != null)
    {
      if (RelationshipType == RelationshipType.None)
        return RelationshipType.Association;
      // A key to a customer (an Individual): the references a customer's delete looks for (MetaData.CheckForRelativeRecords).
      else if (RelationshipType == RelationshipType.FK && typeof(Individual).IsAssignableFrom(ReferencedEntityType))
        return RelationshipType.IndividualFK;

      else
        return RelationshipType;
    }
    return RelationshipType.None;
  }
  #endregion Impl / Methods

}


/// <summary>
/// Campos que o Banco não devolve, logo o DbContext não pegará na construção das classes, via sql
/// O API que estou trabalhando pode nao devolver o campo, mas da para set
/// </summary>
public class ModelAttributesOther : ModelAttributes
{
  public ModelAttributesOther(string? field = null) : base(field, null)
  {
    ApiProvider = APIProviderEnum.Other;
  }
}



public class ModelAttributesAPIYes : ModelAttributesAPI
{
  public ModelAttributesAPIYes(string? field = null) : base(field)
  {
    ApiProvider = APIProviderEnum.Yes;
  }
}

public class ModelAttributesAPIReadOnly : ModelAttributesAPI
{
  public ModelAttributesAPIReadOnly(string? field = null) : base(field)
  {
    ApiProvider = APIProviderEnum.ReadOnly;
  }
}

public class ModelImmutableAttribute : ModelAttributesAPI
{
  public ModelImmutableAttribute(string? field = null) : base(field)
  {
    NonUpdatable = true;
  }
}

public class ModelURIValueImmutableAttribute : ModelURIValue
{
  /// <summary>
  /// Chains through the FileExt overload, which gives none with a null field.
  /// </summary>
  public ModelURIValueImmutableAttribute() : this(null)
  {

  }
  public ModelURIValueImmutableAttribute(FileExt fileExtension = FileExt.none) : this(null, fileExtension)
  {
  }
  public ModelURIValueImmutableAttribute(string field = null, FileExt fileExtension = FileExt.none) : base(field, fileExtension)
  {
    NonUpdatable = true;
  }
}
public class ModelURIValue : ModelAttributesAPI
{
  public ModelURIValue() : this(null)
  {
  }

  public ModelURIValue(FileExt fileExtension = FileExt.none) : this(null, fileExtension)
  {
  }

  public ModelURIValue(string field = null, FileExt fileExtension = FileExt.none) : base(field)
  {
    IsURIValue = true;
    FileExtension = fileExtension;
  }

  public FileExt FileExtension { get; set; }
}



public class ModelAttributesAPI : ModelAttributes
{

  #region New ctors
  public ModelAttributesAPI(string? field = null) : base(field)
  {
    ApiProvider = APIProviderEnum.Optional;
  }

  /// <summary>
  /// A property whose API visibility is given by scope; VisibilityScope.None keeps it out of the API.
  /// </summary>
  public ModelAttributesAPI(VisibilityScope scope) : this((string?)null)
  {
    Scope = scope;
    if (scope == VisibilityScope.None)
      ApiProvider = APIProviderEnum.No;
  }
  #endregion New ctors

  public VisibilityScope Scope { get; } = VisibilityScope.All;
}

/// <summary>
/// Where a property is shown through the API.
/// </summary>
public enum VisibilityScope
{
  None = 0,
  All = 1,
}

public class ModelAttributesAPINo : ModelAttributesAPI
{
  #region New ctors
  public ModelAttributesAPINo(string? field = null) : base(field)
  {
    ApiProvider = APIProviderEnum.No;
  }

  #endregion New ctors
}

public class AmountWithCurrency : ModelAttributes
{
  public AmountWithCurrency() : base()
  {
    DisplayFormat = "c";
  }
}

public class Date : ModelAttributes
{
  public Date() : base()
  {
    DisplayFormat = "dd/MM/yyyy";
  }
}

[AttributeUsage(AttributeTargets.Method)]
public class MethodAttributes : ModelAttributes
{
  public MethodAttributes() : base()
  {
  }
}
public class ModelPropertyAPIAttribute : ModelPropertyAttribute, Attributes.IGroupAttributeA
{
  #region Constructors
  /// <summary>
  /// Marks the data source as API. Provision defaults to OnlyIfPresent, and DisplayFormat is only
  /// overwritten when one is given.
  /// </summary>
  public ModelPropertyAPIAttribute(string? field = null,
    DataProvision provision = DataProvision.OnlyIfPresent,
    int order = 0,
    SerializationOptions options = SerializationOptions.None,
    string? displayFormat = null) : base(field, provision, options)
  {
    DataSourceKind = Model.DataSourceKind.API;
    Order = order;
    if (displayFormat != null)
      DisplayFormat = displayFormat;
  }
  #endregion Constructors
}

public class ModelQueryPropertyAttribute : ModelPropertyAPIAttribute, alneria.Connectivity.IQueryResultExpectations
{
  #region Properties
  public int ExpectedCountMin { get; set; } = -1;


  public int ExpectedCountMax { get; set; } = -1;

  #endregion Properties

  #region Constructors


  /// <summary>
  /// Leaves provision, order and options at their defaults and sets only the expected count bounds.
  /// </summary>
  public ModelQueryPropertyAttribute(string? field = null,
    int expectedCountMin = -1,
    int expectedCountMax = -1) : this(field, DataProvision.OnlyIfPresent, 0, SerializationOptions.None, null)
  {
    ExpectedCountMin = expectedCountMin;
    ExpectedCountMax = expectedCountMax;
  }

  public ModelQueryPropertyAttribute(string? field = null,
    DataProvision provision = DataProvision.OnlyIfPresent,
    int order = 0,
    SerializationOptions options = SerializationOptions.None,
    string? displayFormat = null) : base(field, provision, order, options, displayFormat)
  {

  }

  #endregion Constructors

  #region Impl / Methods

  /// <summary>
  /// Negative means unset, which gives null.
  /// </summary>
  public int? GetExpectedCountMin()
  {
    return ExpectedCountMin < 0 ? null : ExpectedCountMin;
  }

  public int? GetExpectedCountMax()
  {
    return ExpectedCountMax < 0 ? null : ExpectedCountMax;
  }


  /// <summary>
  /// Este metodo express vai servir para limitar o nr total de registos
  /// parametrizaveis que é obtido num request
  /// Este campo Max é para limitar o request nao na totalidade. Usualmente os registos vão sendo somados ou subtraidos
  /// entre os comandos que sao passados. ou seja, limita o num de registos que o atual comando passa
  /// para termos uma maneira de controlar o total de registos que queremos de um determinado request
  /// dividimos esse valor entre as queries
  /// </summary>
  public static void LimitTotalExpectedCounts(alneria.Connectivity.IQueryResultExpectations request)
  {
    var properties = ReflectionUtils.GetPropsWithOneAttr<ModelQueryPropertyAttribute>(request.GetType());
    var usedProperties = properties
        .Where(x => x.Key.GetValue(request) != null).ToList();

    // An unset (-1) count becomes 0 here. Because Min then picks 0, any used property without a
    // max stops the limit from being applied.
    var expectBetweenValues = usedProperties
        .Select(x => (min: x.Value.GetExpectedCountMin() ?? default, max: x.Value.GetExpectedCountMax() ?? default))
        .ToList();

    // Returns early when no query property is in use, since Min and Max throw on an empty
    // sequence.
    if (ReflectionUtils.IsDefaultOrEmpty(expectBetweenValues))
      return;

    int? expectedCountMax = expectBetweenValues?.Min(x => x.max);
    int? expectedCountMin = expectBetweenValues?.Max(x => x.min);

    if (expectedCountMax > 0 && (request.ExpectedCountMax < 0 || request.ExpectedCountMax > expectedCountMax))
      request.ExpectedCountMax = expectedCountMax.Value;
  }
  #endregion Impl / Methods
}
#region General

/// <summary>
/// AllowMultiple lets a property hold several of these, for example one for each data source.
/// </summary>
[AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
public class ModelPropertyAttribute : ModelAttributesAPI
{
  #region Properties
  public DataProvision Provision { get; }
  public SerializationOptions SerializationOptions { get; }
  public string Namespace { get; set; }
  /// <summary>
  /// Used if the serialization request or response is conditional. 
  /// E.g., if item properties must be included only if item type is simple.
  /// </summary>
  public bool IsConditional { get; set; }

  /// <summary>
  /// The condition under which the property is included in the serialization.
  /// </summary>

  public Func<object, bool>? SerializationCondition { get; set; }

  #endregion Properties

  #region Constructors

  public ModelPropertyAttribute(string? field = null) : base(field)
  {
  }

  public ModelPropertyAttribute(string? field, DataProvision provision, int order)
  : this(field, provision, SerializationOptions.None)
  {
    Order = order;
  }


  public ModelPropertyAttribute(string? field, DataProvision provision,
    SerializationOptions options = SerializationOptions.None) : base(field)
  {
    Provision = provision;
    this.SerializationOptions = options;
  }

  public ModelPropertyAttribute(string? field, SerializationOptions options) : base(field)
  {
    this.SerializationOptions = options;
  }

  #endregion Constructors

  #region Methods

  /// <summary>
  /// Map between the old members from API Yes/No/whatever,
  /// and the modern approach with different DataProvision
  /// </summary>
  public static DataProvision ConvertApiProvider(APIProviderEnum apiProvider) => apiProvider switch
  {
    APIProviderEnum.Yes => DataProvision.Always,
    APIProviderEnum.Optional => DataProvision.OnlyIfPresent,
    APIProviderEnum.ReadOnly => DataProvision.OnlyIfPresent,
    APIProviderEnum.No => DataProvision.Never,
    _ => DataProvision.OnlyIfPresent,
  };
  #endregion Methods
}

[AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
public class ModelPropertyAttribute<T> : ModelPropertyAttribute where T : IComparable<T>
{
  #region Properties

  public T DefaultValue { get; }
  public T MinValue { get; }
  public T MaxValue { get; }

  #endregion Properties

  #region Constructors


  public ModelPropertyAttribute(string? field, DataProvision provision, T defaultValue = default,
        T minValue = default, T maxValue = default) : base(field, provision, SerializationOptions.None)
  {
    DefaultValue = defaultValue;
    MinValue = minValue;
    MaxValue = maxValue;
    ValidateDefaultValue();
  }


  /// <summary>
  /// Giving a default value implies DefIfMissing provision.
  /// </summary>
  public ModelPropertyAttribute(string? field, T defaultValue, T minValue = default,
    T maxValue = default)
    : this(field, DataProvision.DefIfMissing, defaultValue, minValue, maxValue)
  {
  }

  /// <summary>
  /// Runs in the constructor, so an attribute whose default lies outside [min, max] throws when it
  /// is read through reflection. A bound equal to default(T) still takes part in this check.
  /// </summary>
  private void ValidateDefaultValue()
  {
    if (DefaultValue != null && MinValue != null && DefaultValue.CompareTo(MinValue) < 0)
    {
      throw new ArgumentException("Default value cannot be less than the minimum value.");
    }

    if (DefaultValue != null && MaxValue != null && DefaultValue.CompareTo(MaxValue) > 0)
    {
      throw new ArgumentException("Default value cannot be greater than the maximum value.");
    }
  }
  #endregion Constructors

  public ResultItem ValidateValue(T value) => ValidateValue(value, Provision, MinValue, MaxValue);
}

[AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
public class ModelPropertyAPIAttribute<T> : ModelPropertyAPIAttribute where T : IComparable<T>
{
  #region Properties


  public T DefaultValue { get; }
  public T MinValue { get; }
  public T MaxValue { get; }
  #endregion Properties

  #region Constructors

  public ModelPropertyAPIAttribute(string? field, DataProvision provision, T defaultValue = default,
    T minValue = default, T maxValue = default) : base(field, provision)
  {
    DefaultValue = defaultValue;
    MinValue = minValue;
    MaxValue = maxValue;
    ValidateDefaultValue();
  }

  public ModelPropertyAPIAttribute(string? field, T defaultValue, T minValue = default,
    T maxValue = default)
    : this(field, DataProvision.DefIfMissing, defaultValue, minValue, maxValue) { }

  /// <summary>
  /// Same rule as in ModelPropertyAttribute&lt;T&gt;. Throws while the attribute is being built.
  /// </summary>
  private void ValidateDefaultValue()
  {
    if (DefaultValue != null && MinValue != null && DefaultValue.CompareTo(MinValue) < 0)
    {
      throw new ArgumentException("Default value cannot be less than the minimum value.");
    }

    if (DefaultValue != null && MaxValue != null && DefaultValue.CompareTo(MaxValue) > 0)
    {
      throw new ArgumentException("Default value cannot be greater than the maximum value.");
    }
  }
  #endregion Constructors


  public ResultItem ValidateValue(T value) => ValidateValue(value, Provision, MinValue, MaxValue);
}
#endregion General
#region Widgets

public interface ITranslatedCaption
{
  string TranslatedCaption { get; }
  string CaptionFormat { get; set; }
  string Caption { get; }

}

public static class TranslatedCaptionExtensions
{
  /// <summary>
  /// Sets the language only when the implementer is an ORMObject. For other types this does
  /// nothing. (An extension: .NET Framework runs no default interface methods.)
  /// </summary>
  public static void SetLanguage(this ITranslatedCaption caption, CultureNamesEnum language) { if (caption is ORMObject oRMObject) oRMObject.Language = language.ToString(); }
}

public class TranslatedCaptionSimple : ITranslatedCaption
{
  public LangEnum Language { get; set; }
  public TranslatedCaptionSimple(string caption, LangEnum language, string translatedCaption)
  {
    TranslatedCaption = translatedCaption;
    Caption = caption;
    Language = language;
  }

  public string TranslatedCaption { get; set; }
  public string CaptionFormat { get; set; }
  public string Caption { get; set; }
}
#endregion Widgets

public class WidgetDetailsAttribute : Attribute
{
  /// <summary>
  /// E.g. BarChart
  /// </summary>
  public string IconName { get; private set; }
  public bool IsLink { get; }

  /// <summary>
  /// A null icon name is allowed. IsLink is fixed when the attribute is built.
  /// </summary>
  public WidgetDetailsAttribute(string iconName = null, bool islink = false)
  {
    IconName = iconName;
    IsLink = islink;
  }
}

public class LinkDetailsAttribute : WidgetDetailsAttribute
{
  /// <summary>
  /// Indicates whether icon and name are to be on the left or right
  /// when viewing a column
  /// </summary>
  public LinkToValuePosition Position { get; set; }

  public LinkDetailsAttribute(string iconname, LinkToValuePosition position) : base(iconname, true)
  {
    Position = position;
  }
}
