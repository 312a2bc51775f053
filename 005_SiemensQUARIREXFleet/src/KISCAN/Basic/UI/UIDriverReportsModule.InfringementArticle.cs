/*
 * Maps a driver infringement code to a bracketed article reference for the driver reports form.
 * The text is built from the localized "Article" label and "And" conjunction, fetched from
 * resources for the given culture. The single method trims the code and branches on it. For some
 * codes it branches again on a regulation selector that must be exactly "0" or "1". Null, empty or
 * unknown codes, and unknown selectors, all give an empty string, and some codes return fixed
 * section references that make no resource lookup. Any exception during the lookups is logged,
 * shown to the user in a localized error box, and turned into an empty result.
 */
#region Namespaces

#region System
using System;
using System.Windows.Forms;
#endregion

#region Siemens.QUARIREX.Fleet.DORLEVAN.Common.
using Siemens.QUARIREX.Fleet.DORLEVAN.Common;
#endregion

#endregion





namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    public partial class UIDriverReportsModule : Form
    {

        /// <summary>
        /// Builds the regulation article text for a driver infringement code.
        /// </summary>
        /// <param name="InfCode"></param>
        /// <param name="InfRegulation"></param>
        /// <param name="strCultureCode"></param>
        /// <returns></returns>
        private string generateInfringementArticle(string InfCode, string InfRegulation, string strCultureCode)
        {
            // Starting from an empty string means the method never returns null: a null or empty
            // code leaves this value unchanged, and it is returned as is.
            string strArticle = string.Empty;

            // The try wraps every resource lookup in the switch, so a failing CrystalGetValue call
            // for any code ends in the catch handler instead of reaching the caller.
            try
            {

              
                // Null or empty codes skip the switch and return the initial empty string. A code
                // made only of spaces passes this check, trims to "" and so reaches the default
                // case, which gives the same empty result.
                if (!string.IsNullOrEmpty(InfCode))
                {


                    // Only the code is trimmed, so " I01 " matches "I01". Matching is ordinal and
                    // case-sensitive, so "i01" falls to the default and yields "". The regulation
                    // selector used in the nested switches is compared without trimming.
                    switch (InfCode.Trim())
                    {
                        // First of the codes whose text depends on the selector. Here "0" and "1"
                        // pick between two different article lists.
                        case "I01":
                            // The selector must equal "0" or "1" exactly. A null selector matches
                            // no case label and takes the default, and so does " 1" with a space,
                            // so both give "".
                            switch (InfRegulation)
                            {
                                // Worked example: with label L and conjunction C returned for the
                                // culture, the result is "[L 8(1) C L 8(2) &L 9] ". Building it
                                // takes four resource calls.
                                case "0":
                                    // Each occurrence of the label calls CrystalGetValue again;
                                    // nothing is cached within the method, so a code citing three
                                    // articles makes three label lookups.
                                    strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 8(1) " + ResourceHandler.CrystalGetValue("DrvInfringement.And", strCultureCode) + " " + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 8(2) &" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 9] ";
                                    break;
                                // Selector "1" gives "[L 4(g), 8(2) , L 8(5) &  L 9] " from three
                                // label lookups. Codes I06 to I09 produce this same string without
                                // consulting the selector.
                                case "1":
                                    strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 4(g), 8(2) , " + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 8(5) &  " + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 9] ";
                                    break;

                                // Any other selector value yields an empty reference rather than
                                // falling back to either list.
                                default:
                                    strArticle = "";
                                    break;
                            }

                            // Leaves the outer switch once the nested switch has set the text. C#
                            // requires this break because a case may not fall through into the
                            // next one.
                            break;

                        #region Infringement 2
                        // From here, most single-level cases ignore the selector entirely. Their
                        // output depends only on the code and on the culture used for the lookups.
                        case "I02":
                            // Produces "[L 8(2) C L 8(4)] ", using two label lookups and one
                            // conjunction lookup.
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 8(2) " + ResourceHandler.CrystalGetValue("DrvInfringement.And", strCultureCode) + " " + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 8(4)] ";
                            break;
                        #endregion

                        #region Infringement 3
                        // I03 and I04 give identical text, "[L 8(1) & L 9] ". They join the two
                        // articles with a literal ampersand rather than the localized conjunction.
                        case "I03":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 8(1) & " + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 9] ";
                            break;
                        #endregion


                        #region Infringement 4
                        case "I04":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 8(1) & " + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 9] ";
                            break;

                        #endregion

                        #region Infringement 5
                        // Gives "[L 8(1) & L 8(6)] ", again joined with a literal ampersand.
                        case "I05":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 8(1) & " + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 8(6)] ";
                            break;
                        #endregion

                        #region Infringement 6
                        // I06, I07, I08 and I09 all return the same composite list as I01 with
                        // selector "1", whatever selector is passed.
                        case "I06":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 4(g), 8(2) , " + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 8(5) &  " + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 9] ";
                            break;
                        #endregion

                        #region Infringement 7
                        case "I07":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 4(g), 8(2) , " + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 8(5) &  " + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 9] ";
                            break;

                        #endregion

                        #region Infringement 8
                        case "I08":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 4(g), 8(2) , " + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 8(5) &  " + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 9] ";
                            break;
                        #endregion

                        #region Infringement 9
                        case "I09":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 4(g), 8(2) , " + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 8(5) &  " + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 9] ";
                            break;

                        #endregion

                        #region Infringement 10
                        // I20 and I21 both cite articles 7(1) and 7(2), joined by the localized
                        // conjunction.
                        case "I20":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 7(1)" + ResourceHandler.CrystalGetValue("DrvInfringement.And", strCultureCode) + " " + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 7(2)] ";

                            break;
                        #endregion

                        #region Infringement 11
                        case "I21":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 7(1) " + ResourceHandler.CrystalGetValue("DrvInfringement.And", strCultureCode) + " " + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 7(2)] ";
                            break;
                        #endregion

                        #region Infringement 12
                        // "[L 6(1)] " is shared by many codes: I22, I24, I25, I28, I29, their "a"
                        // variants, I51, I60, E31, E31a, E63, and I55 with selector "0".
                        case "I22":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 6(1)] ";
                            break;
                        #endregion

                        #region Infringement 13
                        case "I24":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 6(1)] ";
                            break;
                        #endregion

                        #region Infringement 14
                        case "I25":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 6(1)] ";
                            break;
                        #endregion

                        #region Infringement 15
                        // I26 and I27 explicitly give an empty reference. The caller receives the
                        // same result as for an unrecognized code.
                        case "I26":
                            strArticle = "";
                            break;
                        #endregion

                        #region Infringement 16
                        case "I27":
                            strArticle = "";
                            break;
                        #endregion

                        #region Infringement 17
                        case "I28":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 6(1)] ";
                            break;
                        #endregion

                        #region Infringement 18
                        case "I29":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 6(1)] ";
                            break;
                        #endregion

                        #region Infringement 19
                        // I30 and I31 both cite article 7 with no paragraph number.
                        case "I30":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 7] ";
                            break;
                        #endregion

                        #region Infringement 20
                        case "I31":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 7]";
                            break;
                        #endregion

                        #region Infringement 21
                        case "I41":

                            // I41 cites 6(2) for selector "0" and 6(3) for "1". Any other selector
                            // gives "".
                            switch (InfRegulation)
                            {
                                case "0":
                                    strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 6(2)] ";
                                    break;
                                case "1":
                                    strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 6(3)]  ";
                                    break;
                                default:
                                    strArticle = "";
                                    break;
                            }

                            break;
                        #endregion

                        #region Infringement 22
                        // I42 always gives 6(2), so it matches I41 only when the selector is "0".
                        case "I42":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 6(2)] ";
                            break;
                        #endregion

                        #region Infringement 23
                        case "I51":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 6(1)] ";
                            break;
                        #endregion

                        #region Infringement 24
                        case "I52":
                            // Three references in one bracket: "[L 8(3), L 8(4) C L 6(1)] ". This
                            // takes three label lookups and one conjunction lookup.
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 8(3), " + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 8(4) " + ResourceHandler.CrystalGetValue("DrvInfringement.And", strCultureCode) + " " + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 6(1)] ";
                            break;
                        #endregion

                        #region Infringement 25
                        case "I53":
                            // For I53, selector "0" cites 8(3) and 8(4), while "1" cites 4(h),
                            // 8(6) and 8(9). Other selectors give "".
                            switch (InfRegulation)
                            {
                                case "0":
                                    strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + "  8(3)" + ResourceHandler.CrystalGetValue("DrvInfringement.And", strCultureCode) + " " + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 8(4)] ";
                                    break;

                                case "1":
                                    // Result for "1" is "[L 4(h), L 8(6) C L 8(9)] ", with the
                                    // conjunction placed only before the last reference.
                                    strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 4(h), " + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 8(6) " + ResourceHandler.CrystalGetValue("DrvInfringement.And", strCultureCode) + " " + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 8(9)] ";
                                    break;

                                default:
                                    strArticle = "";
                                    break;
                            }

                            break;
                        #endregion

                        #region Infringement 26
                        case "I54":
                            // I54 differs from I53 in both selector branches. "0" cites 8(3) and
                            // 8(6), while "1" cites 4(h), 8(6) and 8(7).
                            switch (InfRegulation)
                            {
                                case "0":
                                    strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 8(3) " + ResourceHandler.CrystalGetValue("DrvInfringement.And", strCultureCode) + " " + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 8(6)] ";
                                    break;
                                case "1":
                                    // Same shape as the I53 "1" branch: "[L 4(h), L 8(6) C L 8(7)]
                                    // ".
                                    strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 4(h), " + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 8(6) " + ResourceHandler.CrystalGetValue("DrvInfringement.And", strCultureCode) + " " + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 8(7)] ";
                                    break;
                                default:
                                    strArticle = "";
                                    break;
                            }

                            break;
                        #endregion

                        #region Infringement 27
                        case "I55":
                            // I55 chooses between two single references: 6(1) for "0" and 8(6) for
                            // "1".
                            switch (InfRegulation)
                            {
                                case "0":
                                    strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 6(1)] ";
                                    break;

                                case "1":
                                    strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 8(6)] ";
                                    break;
                                default:
                                    strArticle = "";
                                    break;
                            }


                            break;
                        #endregion

                        #region Infringement 28
                        case "I56":
                            // Gives "[L 8(5) C L 6(1)] ", with the higher-numbered article listed
                            // first.
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 8(5) " + ResourceHandler.CrystalGetValue("DrvInfringement.And", strCultureCode) + " " + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 6(1)] ";
                            break;
                        #endregion

                        #region Infringement 29
                        case "I60":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 6(1)] ";
                            break;
                        #endregion

                        #region Infringement 30
                        // I61 and I62 both give "[L 8(6)] ", the same text as I55 with selector
                        // "1".
                        case "I61":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 8(6)] ";
                            break;
                        #endregion

                        #region Infringement 31
                        case "I62":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 8(6)] ";
                            break;
                        #endregion

                        #region Infringement 32
                        // The R codes map as follows: R70 to 5(1), R71 and R72 to 5(1) plus 5(2),
                        // R73 to 7(1), and R74 and R75 to article 4 alone.
                        case "R70":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 5(1)] ";
                            break;
                        #endregion

                        #region Infringement 33
                        case "R71":
                            // R71 and R72 produce identical text, "[L 5(1) C L 5(2)] ".
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 5(1) " + ResourceHandler.CrystalGetValue("DrvInfringement.And", strCultureCode) + " " + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 5(2)] ";
                            break;
                        #endregion

                        #region Infringement 34
                        case "R72":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 5(1) " + ResourceHandler.CrystalGetValue("DrvInfringement.And", strCultureCode) + " " + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 5(2)] ";
                            break;
                        #endregion

                        #region Infringement 35
                        case "R73":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 7(1)] ";
                            break;
                        #endregion

                        #region Infringement 36
                        case "R74":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 4] ";
                            break;

                        // II74 and II75 return the same "[L 4] " as R74 and R75. So do II73, E71
                        // and EI71 further down.
                        case "II74":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 4] ";
                            break;
                        #endregion

                        #region Infringement 37
                        case "R75":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 4] ";
                            break;

                        case "II75":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 4] ";
                            break;
                        #endregion

                        #region Infringement 38
                        // ID codes return fixed section references marked with "§" and make no
                        // resource call. The culture code has no effect on them, and they cannot
                        // reach the catch handler.
                        case "ID74":
                            strArticle = "[§21a(4)] ";

                            break;
                        #endregion

                        #region Infringement 39
                        // ID75 gives the same fixed "[§21a(4)] " as ID74 and ED71.
                        case "ID75":
                            strArticle = "[§21a(4)] ";
                            break;
  
                        #endregion

                        #region Infringement 40
                        // ID76 and ID77 both give the fixed "[§3] ", matching ED77.
                        case "ID76":
                            strArticle = "[§3] ";
                            break;

  
                        #endregion

                        #region Infringement 41
                        case "ID77":
                            strArticle = "[§3] ";
                            break;
  
                        #endregion

                        #region Infringement 42
                        // ID78 gives the fixed "[§6(2)] ", matching ED78.
                        case "ID78":
                            strArticle = "[§6(2)] ";
                            break;

  
                        #endregion

                        #region Infringement 43
                        case "II73":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 4] ";
                            break;

  
                        #endregion

                        #region Infringement 44 Editing[E11]
                        case "E11":

                            // For E11, "0" cites 8(1), while "1" cites 4(g) followed by 8(2).
                            // Other selectors give "".
                            switch (InfRegulation)
                            {
                                case "0":
                                    strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 8(1)] ";
                                    break;
                                case "1":
                                    strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 4(g), Article 8(2)] ";
                                    break;
                                default:
                                    strArticle = "";
                                    break;
                            }
                            
                            break;
                        #endregion

                        #region Infringement 44 Editing[E12]
                        case "E12":
                            // E12 returns exactly the same text as E11 for each selector value.
                            switch (InfRegulation)
                            {
                                case "0":
                                    strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 8(1)] ";
                                    break;
                                case "1":
                                    strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 4(g), Article 8(2)] ";
                                    break;
                                default:
                                    strArticle = "";
                                    break;
                            }
                            
                            break;
                        #endregion

                        #region Infringement 44 Editing[E13]
                        case "E13":
                            // E13 cites article 9 alone. E14 below cites 9(1).
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 9 ] ";
                            break;
                        #endregion

                        #region Infringement 44 Editing[E14]
                        case "E14":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 9(1)] ";
                            break;
                        #endregion

                        #region Infringement 44 Editing[E31]
                        case "E31":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 6(1)] ";
                            break;
                        #endregion

                        #region Infringement 44 Editing[E32]
                        case "E32":
                            // E32 reproduces E13's text for selector "0" and E14's for "1".
                            // Anything else gives "".
                            switch (InfRegulation)
                            {
                                case "0":
                                    strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 9] ";
                                    break;
                                case "1":
                                    strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 9(1)] ";
                                    break;
                                default:
                                    strArticle = "";
                                    break;
                            }


                            break;
                        #endregion

                        #region Infringement 44 Editing[E33]
                        case "E33":
                            // E33 is the only code here citing 7(3).
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 7(3)] ";
                            break;
                        #endregion

                        #region Infringement 44 Editing[E61]
                        // E61 and E62 both give "[L 8(3)] ".
                        case "E61":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 8(3)] ";
                            break;
                        #endregion

                        #region Infringement 44 Editing[E62]
                        case "E62":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 8(3)] ";
                            break;
                        #endregion

                        #region Infringement 44 Editing[E63]
                        case "E63":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 6(1)] ";
                            break;

                        #endregion

                        #region Infringement 44 Editing[E64]
                        case "E64":
                            // E64 cites 4(h) on its own, whereas I53 and I54 cite it only as part
                            // of a list.
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 4(h)] ";
                            break;

                        #endregion

                        #region Infringement 44 Editing[E70]
                        case "E70":
                            // E70 gives "[L 7(1)] ", the same as R73.
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 7(1)] ";
                            break;
                        #endregion

                        #region Infringement 44 Editing[E71]
                        case "E71":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 4] ";
                            break;
                        #endregion

                        #region Infringement 44 Editing[EI71]
                        case "EI71":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 4] ";
                            break;
                        #endregion

                        #region Infringement 44 Editing[E81]
                        case "E81":
                            // Both accepted selectors give the same "[L 12] ", but the switch
                            // still limits output to "0" and "1", so any other selector yields "".
                            switch (InfRegulation)
                            {
                                case "0":
                                    strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 12] ";
                                    break;
                                case "1":
                                    strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 12] ";
                                    break;
                                default:
                                    strArticle = "";
                                    break;
                            }
                            
                            break;

                        #endregion

                        #region Infringement 44 Editing[E82]
                        case "E82":

                            // E82, E83 and E84 are identical: "0" cites 8(1) and 8(2), and "1"
                            // cites 8(2) and 8(5). Each makes one label lookup and one conjunction
                            // lookup.
                            switch (InfRegulation)
                            {
                                case "0":
                                    strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 8(1) " + ResourceHandler.CrystalGetValue("DrvInfringement.And", strCultureCode) + " 8(2)] ";
                                    break;
                                case "1":
                                    strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 8(2) " + ResourceHandler.CrystalGetValue("DrvInfringement.And", strCultureCode) + " 8(5)] ";
                                    break;

                                default:
                                    strArticle = "";
                                    break;
                            }



                            break;

                        #endregion

                        #region Infringement 44 Editing[E83]
                        case "E83":
                            switch (InfRegulation)
                            {
                                case "0":
                                    strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 8(1) " + ResourceHandler.CrystalGetValue("DrvInfringement.And", strCultureCode) + " 8(2)] ";
                                    break;
                                case "1":
                                    strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 8(2) " + ResourceHandler.CrystalGetValue("DrvInfringement.And", strCultureCode) + " 8(5)] ";
                                    break;

                                default:
                                    strArticle = "";
                                    break;
                            }



                            break;
                        #endregion

                        #region Infringement 44 Editing[E84]
                        case "E84":
                            switch (InfRegulation)
                            {
                                case "0":
                                    strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 8(1) " + ResourceHandler.CrystalGetValue("DrvInfringement.And", strCultureCode) + " 8(2)] ";
                                    break;
                                case "1":
                                    strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 8(2) " + ResourceHandler.CrystalGetValue("DrvInfringement.And", strCultureCode) + " 8(5)] ";
                                    break;

                                default:
                                    strArticle = "";
                                    break;
                            }

                            break;
                        #endregion

                        #region Infringement 44 Editing[E86]
                        case "E86":
                            // E86 gives "[L 9(3)] ".
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 9(3)] ";
                            break;
                        #endregion

                        #region Infringement 44 Editing[E91]
                        // E91, E95, E96, E87 and E88 all explicitly return an empty reference, the
                        // same result as the default case.
                        case "E91":
                            strArticle = "";
                            break;
                        #endregion

                        #region Infringement 44 Editing[E95]
                        case "E95":
                            strArticle = "";
                            break;
                        #endregion

                        #region Infringement 44 Editing[E96]
                        case "E96":
                            strArticle = "";
                            break;
                        #endregion

                        #region Infringement 44 Editing[E87]
                        case "E87":
                            strArticle = "";
                            break;

                        #endregion

                        #region Infringement 44 Editing[E88]
                        case "E88":
                            strArticle = "";
                            break;

                        #endregion
                        #region Infringement 44 Editing[ED71]
                        case "ED71":
                            // ED codes behave like the ID codes: fixed "§" references with no
                            // lookup. ED71 matches ID74 and ID75.
                            strArticle = "[§21a(4)] ";
                            break;
                        #endregion

                        #region Infringement 44 Editing[ED77]
                        case "ED77":
                            strArticle = "[§3] ";
                            break;
                        #endregion

                        #region Infringement 44 Editing[ED78]
                        case "ED78":
                            strArticle = "[§6(2)] ";
                            break;
                        #endregion

                        #region Infringement 44 Editing[ED79]
                        case "ED79":
                            // ED79 is the only code giving "[§2] ".
                            strArticle = "[§2] ";
                            break;
                        #endregion


                        #region Infringement 12a
                        // Suffixed codes must match exactly, including the lowercase "a", so
                        // "I22A" falls to the default. Each gives the same 6(1) reference as its
                        // unsuffixed code.
                        case "I22a":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 6(1)] ";
                            break;
                        #endregion

                        #region Infringement 13a
                        case "I24a":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 6(1)] ";
                            break;
                        #endregion

                        #region Infringement 14a
                        case "I25a":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 6(1)] ";
                            break;
                        #endregion

                        #region Infringement 17a
                        case "I28a":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 6(1)] ";
                            break;
                        #endregion

                        #region Infringement 18a
                        case "I29a":
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 6(1)] ";
                            break;
                        #endregion

                        #region Infringement E31a
                        case "E31a":
                            // E31a gives the same "[L 6(1)] " as E31.
                            strArticle = "[" + ResourceHandler.CrystalGetValue("DrvInfringement.Article", strCultureCode) + " 6(1)] ";
                            break;
                        #endregion

                        // Unlisted codes, including a whitespace-only code trimmed to "", yield an
                        // empty reference. The caller cannot tell this apart from a listed code
                        // with no article, or from a failed lookup.
                        default:
                            strArticle = "";
                            break;

                    }
                }
            }
            catch (Exception)
            {

                // Logs a fixed message with the method and file names; the exception itself is not
                // passed to the logger. The log call comes before the message box, so the entry is
                // written even while the box waits for the user.
                Logger.GetInstance().Log("Article For Driver Infringement Report Failed", "generateInfringementArticle", "UIDriverReportsModule.cs");
                // Shows a modal error box with localized text and the application name as caption,
                // using GetValue rather than CrystalGetValue. The call blocks until dismissed, so
                // each failing call shows its own box.
                MessageBox.Show(ResourceHandler.GetValue("Reports.Error", strCultureCode), ResourceHandler.GetValue("Global.AppName", strCultureCode), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Returning an empty string here gives the caller the same value as for an unknown
                // code, so report building can continue without an article reference.
                return "";
            }

            // Non-empty results start with "[" and in most branches end with "] ". Callers that
            // join references get the separating space from the returned text itself.
            return strArticle;
        }
    }
}
