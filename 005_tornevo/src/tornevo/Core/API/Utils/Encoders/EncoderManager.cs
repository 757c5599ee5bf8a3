/*
 * Builds one Encoder for every CommonEncodings value from a table of settings. Each settings entry
 * names its strategy by a string, which the constructor parses into EncodingType and passes to
 * CreateStrategyFromSettings, which picks the strategy class and hands it the fields that class
 * uses. The finished encoders are stored once at construction, and GetEncoder only looks them up.
 */
namespace tornevo.Core.API.Utils.Encoders;

public class DecimalEncodingSettings
{
    /// <summary>
    /// A single shared instance with the same values as the ScaleAndRemoveDecimal entry; its
    /// properties are settable, so a change is seen by every holder of it.
    /// </summary>
    public static DecimalEncodingSettings ScalingFactor100 = new DecimalEncodingSettings() { EncodingType = "Scaling", ScalingFactor = 100};
    public string? EncodingType { get; set; } // "Scaling", "DecimalRetention", "FixedLength"
    public int ScalingFactor { get; set; } = 100; // For scaling strategies
    public int DecimalPlaces { get; set; } = 2;
    /// <summary>
    /// TotalLength, PaddingChar and PaddingDirection are read only by the fixed-length style
    /// strategies; Scaling reads only ScalingFactor, and DecimalRetention only DecimalPlaces.
    /// </summary>
    public int TotalLength { get; set; } = 10; // For fixed-length strategy (optional)
    public char PaddingChar { get; set; } = '0'; // For fixed-length strategy (optional)
    public string PaddingDirection { get; set; } = "Left"; // For fixed-length strategy (optional)
}

public class EncoderManager
{
    private readonly Dictionary<CommonEncodings, Encoder> _encoders;
    
    /// <summary>
    /// Default table, used when the constructor gets no dictionary; each EncodingType string must
    /// match an EncodingType member name, ignoring case.
    /// </summary>
    private static Dictionary<CommonEncodings, DecimalEncodingSettings> Common = new()
    {
        { CommonEncodings.ScaleAndRemoveDecimal,  new DecimalEncodingSettings() { EncodingType = "Scaling", ScalingFactor = 100 } },
        { CommonEncodings.RetainDecimalPlaces, new DecimalEncodingSettings{ EncodingType = "DecimalRetention", DecimalPlaces = 3 } },
        { CommonEncodings.FixedLengthLeftPadded, new DecimalEncodingSettings { EncodingType = "FixedLength", TotalLength = 10, DecimalPlaces = 0, PaddingChar = '0', PaddingDirection = "Left" } },
        { CommonEncodings.FixedLengthRightPaddedDecimal, new DecimalEncodingSettings { EncodingType = "RightPaddedDecimal", DecimalPlaces = 2, TotalLength = 10, PaddingChar = '0' } },
        { CommonEncodings.FixedLengthLeftAsteriskPaddedDecimal, new DecimalEncodingSettings { EncodingType = "LeftAsteriskPaddedDecimal", DecimalPlaces = 2, TotalLength = 10 } }
    };

    /// <summary>
    /// A supplied dictionary must have an entry for every CommonEncodings value, or construction
    /// throws ArgumentException; extra entries are never read.
    /// </summary>
    public EncoderManager(Dictionary<CommonEncodings, DecimalEncodingSettings>? providerEncodingSettings = null)
    {
        if (providerEncodingSettings == null)
            providerEncodingSettings = Common;
        _encoders = new Dictionary<CommonEncodings, Encoder>();

        foreach (var provider in Enum.GetValues(typeof(CommonEncodings)).Cast<CommonEncodings>())
        {
            if (!providerEncodingSettings.TryGetValue(provider, out var settings) || string.IsNullOrEmpty(settings.EncodingType))
                throw new ArgumentException($"Encoding settings for provider '{provider}' are missing or incomplete.");

            // Case-insensitive, so "scaling" would also match EncodingType.Scaling.
            if (!Enum.TryParse(settings.EncodingType, true, out EncodingType encodingType))
                throw new ArgumentException($"Invalid EncodingType '{settings.EncodingType}' for provider '{provider}'.");

            var strategy = CreateStrategyFromSettings(encodingType, settings);
            var encoder = new Encoder(strategy);
            _encoders.Add(provider, encoder);
        }
    }
    
    /// <summary>
    /// An EncodingType value that has no case here ends in NotSupportedException.
    /// </summary>
    private IEncodingStrategy CreateStrategyFromSettings(EncodingType encodingType, DecimalEncodingSettings settings)
    {
        switch (encodingType)
        {
            case EncodingType.Scaling:
                return new ScalingEncodingStrategy(settings.ScalingFactor);
            case EncodingType.DecimalRetention:
                return new DecimalRetentionEncodingStrategy(settings.DecimalPlaces);
            case EncodingType.FixedLength:
                return new FixedLengthEncodingStrategy(settings.TotalLength, settings.DecimalPlaces, settings.PaddingChar, settings.PaddingDirection);
            case EncodingType.RightPaddedDecimal:
                return new RightPaddedDecimalEncodingStrategy(settings.DecimalPlaces, settings.TotalLength, settings.PaddingChar);
            case EncodingType.LeftAsteriskPaddedDecimal:
                return new LeftAsteriskPaddedDecimalEncodingStrategy(settings.DecimalPlaces, settings.TotalLength);
            default:
                throw new NotSupportedException($"Encoding type '{encodingType}' is not supported.");
        }
    }
    
    /// <summary>
    /// Since the constructor adds an encoder for each enum value, a miss here only happens for a
    /// value outside the defined members.
    /// </summary>
    public Encoder GetEncoder(CommonEncodings provider)
    {
        if (_encoders.TryGetValue(provider, out var encoder))
            return encoder;
        throw new KeyNotFoundException($"No encoder found for provider '{provider}'.");
    }
    
    /// <summary>
    /// Shows the round trip for each default entry.
    /// </summary>
    static void Examples()
    {
        // Initialize the EncoderManager with default settings
        var encoderManager = new EncoderManager();

        // Example 1: Provider A - Scaling and DecimalRemoval
        var encoderA = encoderManager.GetEncoder(CommonEncodings.ScaleAndRemoveDecimal);
        decimal originalA = 1050.00M;
        // 1050.00 times 100 is 105000.00, rounded to "105000"; decoding divides by 100 and gives
        // back 1050.
        string encodedA = encoderA.Encode(originalA);
        decimal decodedA = encoderA.Decode(encodedA);

        Console.WriteLine($"ProviderA - Original: {originalA}, Encoded: {encodedA}, Decoded: {decodedA}");

        // Example 2: Provider B - Retain 3 Decimal Places
        var encoderB = encoderManager.GetEncoder(CommonEncodings.RetainDecimalPlaces);
        decimal originalB = 1050.567M;
        // Three places keep "1050.567", which parses back unchanged.
        string encodedB = encoderB.Encode(originalB);
        decimal decodedB = encoderB.Decode(encodedB);

        Console.WriteLine($"ProviderB - Original: {originalB}, Encoded: {encodedB}, Decoded: {decodedB}");

        // Example 3: Provider C - Fixed Length with Left Zero Padding
        var encoderC = encoderManager.GetEncoder(CommonEncodings.FixedLengthLeftPadded);
        int originalC = 1050; // decimal gets coerced to int when encoding the decimal
        // The int widens to decimal; format F0 gives "1050", left-padded with '0' to ten
        // characters as "0000001050", and trimming the leading zeros gives back 1050.
        string encodedC = encoderC.Encode(originalC);
        decimal decodedC = encoderC.Decode(encodedC);

        Console.WriteLine($"ProviderC - Original: {originalC}, Encoded: {encodedC}, Decoded: {decodedC}");

        // Example 4: Provider D - Fixed Length with Right Padded Decimal
        var encoderD = encoderManager.GetEncoder(CommonEncodings.FixedLengthRightPaddedDecimal);
        decimal originalD = 1050.75M;
        // "1050.75" is right-padded to "1050.75000"; trimming trailing zeros restores 1050.75.
        string encodedD = encoderD.Encode(originalD);
        decimal decodedD = encoderD.Decode(encodedD);

        Console.WriteLine($"ProviderD - Original: {originalD}, Encoded: {encodedD}, Decoded: {decodedD}");

        // Example 5: Provider E - Fixed Length with Left Asterisk-Padded Decimal
        var encoderE = encoderManager.GetEncoder(CommonEncodings.FixedLengthLeftAsteriskPaddedDecimal);
        decimal originalE = 1050.75M;
        // "1050.75" has 7 characters, so three asterisks make "***1050.75".
        string encodedE = encoderE.Encode(originalE);
        decimal decodedE = encoderE.Decode(encodedE);

        Console.WriteLine($"ProviderE - Original: {originalE}, Encoded: '{encodedE}', Decoded: {decodedE}");
    }
}
