/*
 * Models postal addresses and converts between single-line address text and its parts.
 * `BaseAddress` stores the five parts as settable properties, and `Address` adds read-only views
 * of them. `GetAddress` splits a customer's address line into street name and number through
 * `ParseAddress` and `TryParseAddress`, falling back to the raw text and "0". The
 * `ConcatFullAddress` overloads assemble multi-line text from parts, treating an empty or "0"
 * street number as absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using tornevo.Core.ORM.Model;
using tornevo.Core.API;
using tornevo.Core.API.Utils;

namespace tornevo.Core.ORM.Model
{
    public abstract class BaseAddress : DataTypes.Entities.Interfaces.IAddress, DataTypes.Entities.Interfaces.IBaseAddress
    {
        public BaseAddress(string country, string city, string street, string streetNumber, string postalCode)
        {
            this.country = country;
            this.city = city;
            this.street = street;
            this.streetNumber = streetNumber;
            this.postalCode = postalCode;
        }

        public string country { get; set; }
        public string city { get; set; }
        public string street { get; set; }
        public string streetNumber { get; set; }
        public string postalCode { get; set; }
    }

    public class Address : BaseAddress
    {
        public Address(string country, string city, string street, string streetNumber, string postalCode)
            : base(country, city, street, streetNumber, postalCode)
        { }

        public string Country => this.country;
        public string City => this.city;
        public string Street => this.street;
        public string StreetNumber => this.streetNumber;
        public string PostalCode => this.postalCode;
    }

    public static class AddressUtils
    {
        /// <summary>
        /// The customer's `Area` becomes the city and `CountryText` the country. On a failed parse
        /// the whole address line is kept as the street and the number becomes "0", which
        /// `ConcatFullAddress` later leaves out.
        /// </summary>
        public static Address GetAddress(Customer individual)
        {
            (var isValid, var strAddress, var strNum) = ParseAddress(individual.Address);
            return new Address(individual.CountryText, individual.Area,
              isValid ? strAddress : individual.Address,
              isValid ? strNum : "0",
              individual.PostalCode);
        }

        /// <summary>
        /// Tries three patterns in order: number at the start, number at the end, then any word
        /// starting with a digit. It returns false for null or blank input and when no word starts
        /// with a digit; in that case `streetName` holds the trimmed input.
        /// </summary>
        public static bool TryParseAddress(string address, out string streetName, out string streetNumber)
        {
            streetName = string.Empty;
            streetNumber = string.Empty;

            if (string.IsNullOrWhiteSpace(address))
            {
                return false;
            }

            // Καθαρίζουμε τα κενά
            address = address.Trim();

            // Περίπτωση 1: Αν η διεύθυνση ξεκινάει με αριθμό, per περίπτωση Italy = "2 via roma"
            if (char.IsDigit(address[0]))
            {
                // Digits are consumed, plus a letter directly after a digit. "2 via roma" stops at
                // the space, giving number "2" and name "via roma"; "12b Main" gives "12b" and
                // "Main".
                int i = 0;
                // Παίρνουμε όλους τους αριθμούς μέχρι να βρούμε κάτι που δεν είναι αριθμός
                while (i < address.Length && (char.IsDigit(address[i]) || (i > 0 && char.IsDigit(address[i - 1]) && char.IsLetter(address[i]))))
                {
                    i++;
                }

                // This is always true here because the first character is a digit, so any address
                // starting with a digit returns from this block.
                if (i > 0)
                {
                    streetNumber = address.Substring(0, i).Trim();
                    streetName = address.Substring(i).Trim();
                    return true;
                }
            }

            // Περίπτωση 2: Αν τελειώνει με αριθμό, per περίπτωση Italy = "via roma 30"
            if (char.IsDigit(address[^1]))
            {
                // Example: for "via roma 30", i steps back from index 10 over '0' and '3' to the
                // space at 8, giving name "via roma" and number "30".
                int i = address.Length - 1;

                // Επιστρέφουμε προς τα πίσω για να βρούμε την αρχή του αριθμού
                while (i >= 0 && char.IsDigit(address[i]))
                {
                    i--;
                }

                // Διαχείριση περίπτωσης αριθμός + γράμμα + αριθμός (π.χ., "30a2")
                if (i >= 0 && char.IsLetter(address[i]) && i + 1 < address.Length && char.IsDigit(address[i + 1]))
                {
                    i--;
                }

                // Εάν βρεθεί ένας έγκυρος διαχωρισμός
                if (i < address.Length - 1)
                {
                    streetName = address.Substring(0, i + 1).Trim();
                    streetNumber = address.Substring(i + 1).Trim();
                    return true;
                }
            }

            // Περίπτωση 3: Αναζήτηση του αριθμού οπουδήποτε στη διεύθυνση
            var addressParts = address.Split(' ');
            // Scans words from the end for the last one starting with a digit. For "via 5b roma",
            // this gives number "5b" and name "via"; words after the number are dropped.
            for (int i = addressParts.Length - 1; i >= 0; i--)
            {
                if (addressParts[i].Length > 0 && char.IsDigit(addressParts[i][0]))
                {
                    // Έχουμε βρει τον αριθμό
                    streetNumber = addressParts[i];
                    streetName = string.Join(" ", i == 0 ? addressParts.Skip(1) : addressParts.Take(i));
                    return true;
                }
            }

            // Εάν δεν βρεθεί αριθμός σε καμία περίπτωση, επιστρέφουμε τη διεύθυνση ως έχει
            streetName = address;
            return false;
        }

        /// <summary>
        /// Wraps `TryParseAddress` as a tuple. On failure `strAddress` holds the trimmed input, or
        /// stays empty for blank input.
        /// </summary>
        public static (bool valid, string strAddress, string strNum) ParseAddress(string address)
        {
            (var valid, var strAddress, var strNum) = (false, string.Empty, string.Empty);

            valid = TryParseAddress(address, out strAddress, out strNum);

            return (valid, strAddress, strNum);
        }

        /// <summary>
        /// Formats the street, number, city and postal code, with no country line.
        /// </summary>
        public static string ToString(myDATA.AddressType shippingAddrType)
        {
            return ConcatFullAddress((shippingAddrType.street, shippingAddrType.number),
                                     shippingAddrType.city,
                                     shippingAddrType.postalCode,
                                     null);
        }

        public static string ConcatFullAddress((string code, string number) address,
                                               string? area, string? postalcode, string? country)
        {
            // For ("Main St", "12") this gives "Main St 12"; for ("Main St", "0") or an empty
            // number it gives just "Main St".
            return ConcatFullAddress(address.code + (StreetNumberIsEmpty(address.number) ? "" : " " + address.number.ToString()),
                                     area, postalcode, country);
        }

        private static bool StreetNumberIsEmpty(string? streetNumber)
        {
            if (TextUtils.IsEmpty(streetNumber) || streetNumber.Trim() == "0")
                return true;
            else
                return false;
        }

        /// <summary>
        /// Each nonblank address line is trimmed, followed by one line made of "area postalcode".
        /// Example: "Main St 12", "Athens", "10431", "GR" gives two lines, so "GR" is added as a
        /// third line. Blank lines are removed at the end.
        /// </summary>
        public static string ConcatFullAddress(string? address, string? area, string? postalcode, string? country)
        {
            address = address?.Trim() ?? "";
            area = area?.Trim() ?? "";
            postalcode = postalcode?.Trim() ?? "";
            country = country?.Trim() ?? "";

            var nl = CommonAPI.NEWLINE;

            List<string> streetLines = new();
            streetLines.AddRange(address.Split(new[] { nl }, StringSplitOptions.RemoveEmptyEntries).Select(x => x?.Trim() ?? ""));
            streetLines = streetLines.Where(x => x != "").ToList();

            List<string> lastLineSegments = new string[] { area, postalcode }.ToList();

            streetLines.Add(string.Join(" ",
                                       lastLineSegments.Where(x => x != "")
                                       )
                            );

            // The country is added only when the collected lines contain some non-blank text.
            if (streetLines.ToText("").Trim() != "")
            {
                if (streetLines.Count > 2)
                {
                    // With more than two lines, that is a multi-line street, the country joins the
                    // area and postal line instead of adding another line.
                    streetLines[^1] += " " + country; //  with space
                }
                else
                    streetLines.Add(country);
            }


            streetLines = streetLines.Where(x => x != "").ToList();

            return string.Join(nl, streetLines);
        }
    }
}
