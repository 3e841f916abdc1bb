 /*
  * Builds, once per process, a fixed catalogue that maps warning and error idents to their title,
  * description and remedial text, and answers lookups into it. The static constructor first sets
  * each public ident field to a string equal to its own name, then registers one WarnErrFixedInfo
  * per ident in the private warnErrs dictionary under that string. Info returns the registered
  * entry for a known ident. For any other ident it returns a new object built from the WARN0000
  * entry, with the unknown ident put into its description. Idents lets callers enumerate every
  * registered key.
  */
 using System.Collections.Generic;
 namespace NormeMex.WarningsAndErrors {
    
    /// <summary>
    ///  The warnings and errors that are fixed
    /// </summary>
     /// <remarks>This published static class contains the publicly available identifiers for</remarks>
    public static class WarnErrsFixed {
        
        /// <summary>
        /// Unrecognised ident - where an unknown warning/error is asked for.  This is a catch-all for missing warning/error ids
        /// </summary>
        public static string WARN0000;
        
        /// <summary>
        ///  customised ident
        /// </summary>
        public static string WARN0001;
       
        /// <summary>
        ///  customised ident
        /// </summary>
        public static string WARN0002;
       
        /// <summary>
        ///  Iteration cannot converge message
        /// </summary>
        public static string WARN0011;
       
        /// <summary>
        ///  Pressure too small for air library item  message
        /// </summary>
        public static string WARN0012;
       
        /// <summary>
        ///  Pressure too big for air library item  message
        /// </summary>
        public static string WARN0013;
       
        /// <summary>
        ///  Temperature too small for air library item  message
        /// </summary>
        public static string WARN0014;
       
        /// <summary>
        ///  Temperature too big for air library item  message
        /// </summary>
        public static string WARN0015;
       
        /// <summary>
        ///  Pressure too small for fluid library item  message
        /// </summary>
        public static string WARN0016;
       
        /// <summary>
        ///  Pressure too big for fluid library item  message
        /// </summary>
        public static string WARN0017;
       
        /// <summary>
        ///  Temperature too small for fluid library item  message
        /// </summary>
        public static string WARN0018;
       
        /// <summary>
        ///  Temperature too big for fluid library item  message
        /// </summary>
        public static string WARN0019;
       
        /// <summary>
        ///  Generic heat exchanger in vapour state  message
        /// </summary>
        public static string WARN0020;
       
        /// <summary>
        ///  Thermal calculation cannot converge message
        /// </summary>
        public static string WARN0021;
       
        /// <summary>
        ///  Grid span too big for interpolation  message
        /// </summary>
        public static string WARN0022;
       
        /// <summary>
        ///  Interpolation rate big for tank  message
        /// </summary>
        public static string WARN0023;
       
        /// <summary>
        ///  Turbo  pump in vapour state  message
        /// </summary>
        public static string WARN0024;
       
        /// <summary>
        ///  Elevation change for the flow sensor should be zero  message
        /// </summary>
        public static string WARN0025;
       
        /// <summary>
        ///  Tank in vapour state  message
        /// </summary>
        public static string WARN0026;
       
        /// <summary>
        ///  Fluid at internal grids is vapour at initial steady state  message
        /// </summary>
        public static string WARN0027;
       
        /// <summary>
        ///  Fluid at internal grids is vapour at final steady state  message
        /// </summary>
        public static string WARN0028;
       
        /// <summary>
        ///  Fluid is at superheating state  message
        /// </summary>
        public static string WARN0029;
       
        /// <summary>
        ///  Fluid in node is at superheating state  message
        /// </summary>
        public static string WARN0030;
       
        /// <summary>
        ///  Invalid command  message
        /// </summary>
        public static string WARN0031;
       
        /// <summary>
        ///  Turbo  pump in vapour state  message
        /// </summary>
        public static string WARN0032;
       
        /// <summary>
        ///  linear curve is not achievable
        /// </summary>
        public static string ERR0101;
       
        /// <summary>
        ///  quadratic curve is not achievable
        /// </summary>
        public static string ERR0102;
       
        /// <summary>
        ///  cubic curve is not achievable
        /// </summary>
        public static string ERR0103;
       
        /// <summary>
        ///  Ambient library item not found
        /// </summary>
        public static string ERR0104;
       
        /// <summary>
        ///  Air library item not found
        /// </summary>
        public static string ERR0105;
       
        /// <summary>
        ///  Fluid library item not found
        /// </summary>
        public static string ERR0106;
       
        /// <summary>
        ///  GPLC library item not found
        /// </summary>
        public static string ERR0107;
       
        /// <summary>
        ///  Insulation library item not found
        /// </summary>
        public static string ERR0108;
       
        /// <summary>
        ///  Material library item not found
        /// </summary>
        public static string ERR0109;
       
        /// <summary>
        ///  Schedule library item not found
        /// </summary>
        public static string ERR0110;
       
        /// <summary>
        ///  SimplePump library item not found
        /// </summary>
        public static string ERR0111;
       
        /// <summary>
        ///  Soil library item not found
        /// </summary>
        public static string ERR0112;
       
        /// <summary>
        ///  Tank library item not found
        /// </summary>
        public static string ERR0113;
       
        /// <summary>
        ///  TurboPump library item not found
        /// </summary>
        public static string ERR0114;
       
        /// <summary>
        ///  Valve library item not found
        /// </summary>
        public static string ERR0115;
       
        /// <summary>
        ///  Nominal bore not found for schedule
        /// </summary>
        public static string ERR0116;
       
        /// <summary>
        ///  Temperature too small for fluid library item
        /// </summary>
        public static string ERR0117;
       
        /// <summary>
        ///  Pressure too big for fluid library item.
        /// </summary>
        public static string ERR0118;
       
        /// <summary>
        ///  Base Class CoolProp Requested value as a function of T and p failed.
        /// </summary>
        public static string ERR0119;
       
        /// <summary>
        ///  The accumulator is completely drained.
        /// </summary>
        public static string ERR0120;
       
        /// <summary>
        ///  The accumulator is fully filled.
        /// </summary>
        public static string ERR0121;
       
        /// <summary>
        ///  The storage tank is completely drained.
        /// </summary>
        public static string ERR0122;
       
        /// <summary>
        ///  The storage tank is fully filled.
        /// </summary>
        public static string ERR0123;
       
        /// <summary>
        ///  Gas flows into the pipeline upstream of the storage tank.
        /// </summary>
        public static string ERR0124;
       
        /// <summary>
        ///  Gas flows into the pipeline downstream of the storage tank.
        /// </summary>
        public static string ERR0125;
       
        /// <summary>
        ///    NodeFlow not found
        /// </summary>
        public static string ERR0126;
       
        /// <summary>
        ///    NodeInformation not found
        /// </summary>
        public static string ERR0127;
       
        /// <summary>
        ///  SimpleFan library item not found
        /// </summary>
        public static string ERR0128;
       
        /// <summary>
        ///  FoulingLibraryItem not found
        /// </summary>
        public static string ERR0129;
       
        /// <summary>
        ///  HeatExchangerLibraryItem not found
        /// </summary>
        public static string ERR0130;
       
        /// <summary>
        ///  SimplePumpLibraryItem not found
        /// </summary>
        public static string ERR0131;
       
        /// <summary>
        ///  TurboPumpLibraryItem not found
        /// </summary>
        public static string ERR0132;
       
        /// <summary>
        ///  The accumulator is completely drained. message
        /// </summary>
        public static string ERR0133;
       
        /// <summary>
        ///  The accumulator is fully filled. message
        /// </summary>
        public static string ERR0134;
       
        /// <summary>
        ///  The storage tank is completely drained. message
        /// </summary>
        public static string ERR0135;
       
        /// <summary>
        ///  The storage tank is fully filled. message
        /// </summary>
        public static string ERR0136;
       
        /// <summary>
        ///  Gas flows into pipeline upstream of tank. message
        /// </summary>
        public static string ERR0137;
       
        /// <summary>
        ///  Gas flows into pipeline downstream of tank. message
        /// </summary>
        public static string ERR0138;
       
        /// <summary>
        ///  Tank works at vapour state
        /// </summary>
        public static string ERR0139;
       
        /// <summary>
        ///  customised ident
        /// </summary>
        public static string ERR9999;
       
        /// <summary>
        /// Catalogue keyed by ident string, using the default ordinal, case-sensitive string
        /// comparer. It is private and is only written by the static constructor, so after type
        /// initialisation it holds exactly the 65 entries added there. Info and Idents only read
        /// it.
        /// </summary>
        static Dictionary<string, IWarnErrFixedInfo> warnErrs;
       
        /// <summary>
        /// The runtime runs this once, before the first access to any static member of the class,
        /// so Info and Idents always see a fully built dictionary. If any Add here threw, for
        /// example on a repeated key, the type would fail to initialise and every later use of
        /// WarnErrsFixed would throw TypeInitializationException. Adding a new ident therefore
        /// means three steps: a public field, its assignment below, and a matching Add with a key
        /// no other entry uses.
        /// </summary>
        static WarnErrsFixed() {
             // Each field is given a string equal to its own name, so WarnErrsFixed.WARN0011 and
             // the literal "WARN0011" find the same entry. These assignments must come before the
             // Add calls below. Each Add reads its key through a field, and a field that was still
             // unassigned would pass null, which Dictionary.Add rejects with
             // ArgumentNullException.
             WARN0000 = "WARN0000";
            WARN0001 = "WARN0001";
            WARN0002 = "WARN0002";
            WARN0011 = "WARN0011";
            WARN0012 = "WARN0012";
            WARN0013 = "WARN0013";
            WARN0014 = "WARN0014";
            WARN0015 = "WARN0015";
            WARN0016 = "WARN0016";
            WARN0017 = "WARN0017";
            WARN0018 = "WARN0018";
            WARN0019 = "WARN0019";
            WARN0020 = "WARN0020";
            WARN0021 = "WARN0021";
            WARN0022 = "WARN0022";
            WARN0023 = "WARN0023";
            WARN0024 = "WARN0024";
            WARN0025 = "WARN0025";
            WARN0026 = "WARN0026";
            WARN0027 = "WARN0027";
            WARN0028 = "WARN0028";
            WARN0029 = "WARN0029";
            WARN0030 = "WARN0030";
            WARN0031 = "WARN0031";
            WARN0032 = "WARN0032";
            // Error idents start here. The catalogue itself treats them just like the warnings:
            // there is one shared dictionary, and nothing in this class separates the two groups
            // beyond the text of the ident.
            ERR0101 = "ERR0101";
            ERR0102 = "ERR0102";
            ERR0103 = "ERR0103";
            ERR0104 = "ERR0104";
            ERR0105 = "ERR0105";
            ERR0106 = "ERR0106";
            ERR0107 = "ERR0107";
            ERR0108 = "ERR0108";
            ERR0109 = "ERR0109";
            ERR0110 = "ERR0110";
            ERR0111 = "ERR0111";
            ERR0112 = "ERR0112";
            ERR0113 = "ERR0113";
            ERR0114 = "ERR0114";
            ERR0115 = "ERR0115";
            ERR0116 = "ERR0116";
            ERR0117 = "ERR0117";
            ERR0118 = "ERR0118";
            ERR0119 = "ERR0119";
            ERR0120 = "ERR0120";
            ERR0121 = "ERR0121";
            ERR0122 = "ERR0122";
            ERR0123 = "ERR0123";
            ERR0124 = "ERR0124";
            ERR0125 = "ERR0125";
            ERR0126 = "ERR0126";
            ERR0127 = "ERR0127";
            ERR0128 = "ERR0128";
            ERR0129 = "ERR0129";
            ERR0130 = "ERR0130";
            ERR0131 = "ERR0131";
            ERR0132 = "ERR0132";
            ERR0133 = "ERR0133";
            ERR0134 = "ERR0134";
            ERR0135 = "ERR0135";
            ERR0136 = "ERR0136";
            ERR0137 = "ERR0137";
            ERR0138 = "ERR0138";
            ERR0139 = "ERR0139";
            // This is the last field assigned. All 25 WARN fields and 40 ERR fields are set by
            // this point, and each is registered below under the same string.
            ERR9999 = "ERR9999";
            // Published state of warning and error objects
             warnErrs = new Dictionary<string, IWarnErrFixedInfo>();
            // set the unrecognised ident warning 
             string ident = WARN0000;
             // The description holds a single {0} placeholder. customisedWarningZero fills it with
             // the unknown ident through string.Format. If this text gains a second placeholder
             // such as {1}, that call throws FormatException, because only one argument is
             // supplied.
             warnErrs.Add(ident, new WarnErrFixedInfo(ident, 
            		                                  "Unrecognised warning ident",
                                                      "Warning ident '{0}' is not known", "Use another ident or create the relevant warning"));
            // set the calc-defined warning 
             ident = WARN0001;
             // This entry is stored and returned like any other. Its text points the reader to the
             // calculator's own message; the calculator-supplied text itself travels in
             // CalcMessage and CalcRemedial on the full-info type, not here.
             warnErrs.Add(ident, new WarnErrFixedInfo(ident, 
            		                                   "Calculator defined warning",
                                                      "This warning is not a case of a general warning, but is specific to this calculation.", "As defined by calculator suggestion."));
            // set the warning 0002
             ident = WARN0002;
             // Registered under its own key like every other entry, so Info(WARN0002) returns this
             // object and not the WARN0000 fallback.
             warnErrs.Add(ident, new WarnErrFixedInfo(ident, 
            		                                   "Just a place holder",
                                                      "I will grow up to be a real fixed warning.", "Shoot me now."));
            // Info(WarnErrsFixed.WARN0011) returns this exact instance on every call. So a caller
            // gets the title "Calculation cannot converge" and the remedial "Increase number of
            // iterations or Tolerance.".
            ident = WARN0011;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Calculation cannot converge",
                                                      "Calculation cannot converge within the present iteration at this time.",
                                                      "Increase number of iterations or Tolerance."));
             // WARN0012 to WARN0015 pass an empty remedial. This has the same effect as leaving
             // out the optional constructor argument, so Remedial on these four entries is an
             // empty string rather than null.
             ident = WARN0012;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Input pressure below minimum of the air library item",
                                                      "The input pressure is below the minimum pressure of the air library item.",
                                                      ""));
             ident = WARN0013;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Input pressure above maximum of the air library item",
                                                      "The input pressure is above the maximum pressure of the air library item.",
                                                      ""));
             ident = WARN0014;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Input temperature below minimum of the air library item",
                                                      "The input temperature is below the minimum temperature of the air library item.",
                                                      ""));
             ident = WARN0015;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Input temperature above maximum of the air library item",
                                                      "The input temperature is above the maximum temperature of the air library item.",
                                                      ""));
             // WARN0016 to WARN0019 follow the same pressure and temperature, below and above
             // pattern as the four air entries above, but for the fluid library item, and they
             // carry a remedial action.
             ident = WARN0016;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Input pressure below minimum of the fluid library item",
                                                      "The input pressure is below the minimum pressure of the fluid library item.",
                                                      "Increase the input pressure."));
            ident = WARN0017;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Input pressure above maximum of the fluid library item",
                                                      "The input pressure is above the maximum pressure of the fluid library item!",
                                                      "Decrease the input pressure"));
             ident = WARN0018;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Input temperature below minimum of the fluid library item",
                                                      "The input temperature is below the minimum temperature of the fluid library item!",
                                                      "Increase the input temperature"));
                                                      
            ident = WARN0019;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Input temperature above maximum of the fluid library item",
                                                      "The input temperature is above the maximum temperature of the fluid library item!",
                                                      "Decrease the input temperature"));
             // The "..." passed as the remedial is stored as literal text. It is returned
             // unchanged to whatever displays Remedial.
             ident = WARN0020;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Generic heat exchanger works at vapour state",
                                                      "The generic heat exchanger works at vapour state!",
                                                      "..."));
                                                      
            ident = WARN0021;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Thermal calculation cannot converge within the preset iteration",
                                                      "Thermal calculation cannot converge within the preset iteration!",
                                                      "..."));
                                                      
            // Here the title and description say the same thing in two phrasings. The remedial
            // sends the user back to the message itself.
            ident = WARN0022;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Increase maximum grid span to avoid external interpolation for temperature calculation",
                                                      "Please increase the maximum grid span to avoid external interpolation for temperature calculation!",
                                                      "Read warning message"));
                                                      
            ident = WARN0023;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Interpolation rate bigger than 1.0",
                                                      "The interpolation rate is bigger than 1.0!",
                                                      "..."));
                                                      
            // WARN0024 and WARN0032 describe the same condition but are separate keys. Because
            // they are distinct idents, both Adds succeed and each lookup returns its own entry.
            ident = WARN0024;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Turbo pump works at vapour state",
                                                      "The turbo pump works at vapour state!",
                                                      "..."));
                                                      
            ident = WARN0025;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Elevation change of the flow sensor should be zero",
                                                      "The elevation change of the flow sensor should be zero!",
                                                      "Check the elevation at the Nodes"));
                                                      
            ident = WARN0026;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Storage tank works at vapour state",
                                                      "The storage tank works at vapour state!",
                                                      "..."));
                                                      
            // WARN0027 and WARN0028 differ only in initial versus final steady state. Callers
            // choose between them by ident, since their titles are not interchangeable.
            ident = WARN0027;
            warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Fluid at the internal grid of this pipe is vapour at initial steady state",
                                                      "Fluid at the internal grid of this pipe is vapour at initial steady state!",
                                                      "..."));
                                                      
            ident = WARN0028;
            warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Fluid at the internal grid of this pipe is vapour at final steady state",
                                                      "Fluid at the internal grid of this pipe is vapour at final steady state!",
                                                      "..."));
                                                      
            ident = WARN0029;
            warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Fluid in this pipe is at superheating state",
                                                      "Fluid in this pipe is at superheating state!",
                                                      "..."));
                                                      
            ident = WARN0030;
            warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Fluid in this node is at superheating state",
                                                      "Fluid in this node is at superheating state!",
                                                      "..."));
                                                    
            // The title and description are identical here. A display that shows both will repeat
            // the sentence.
            ident = WARN0031;
            warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Calculator received an invalid command at this stage.",
                                                      "Calculator received an invalid command at this stage.",
                                                      "..."));
            ident = WARN0032;
            warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "The turbo pump works at vapour state!",
                                                      "The turbo pump works at vapour state.",
                                                      "..."));
            // ERR0101 to ERR0103 cover linear, quadratic and cubic best-fit curves. They share one
            // remedial text, and only the ident and the curve order in the wording tell them
            // apart.
            ident = ERR0101;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Best fit linear curve is not achievable",
                                                      "Best fit linear curve is not achievable.",
                                                      "Check the table data and choose another curve if possible."));
            ident = ERR0102;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Best fit quadratic curve is not achievable",
                                                      "Best fit quadratic curve is not achievable.",
                                                      "Check the table data and choose another curve if possible."));
            ident = ERR0103;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Best fit cubic curve is not achievable",
                                                      "Best fit cubic curve is not achievable.",
                                                      "Check the table data and choose another curve if possible."));
            // ERR0104 to ERR0115 share one pattern, a library item kind that was not found, with
            // the remedial "Check inputs.". Each kind has its own ident.
            ident = ERR0104;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "AmbientLibraryItem not found",
                                                      "Failed to find the Ambient library item.",
                                                      "Check inputs."));
            ident = ERR0105;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "AirLibraryItem not found",
                                                      "Failed to find the Air library item.",
                                                      "Check inputs."));
             ident = ERR0106;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "FluidLibraryItem not found",
                                                      "Failed to find the Fluid library item.",
                                                      "Check inputs."));
             ident = ERR0107;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "GPLC LibraryItem not found",
                                                      "Failed to find the GPLC library item.",
                                                      "Check inputs."));
             ident = ERR0108;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Insulation LibraryItem not found",
                                                      "Failed to find the Insulation library item.",
                                                      "Check inputs."));                                                                                                                                                                     
            ident = ERR0109;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Material LibraryItem not found",
                                                      "Failed to find the Material library item.",
                                                      "Check inputs."));
             ident = ERR0110;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Schedule LibraryItem not found",
                                                      "Failed to find the Schedule library item.",
                                                      "Check inputs."));
             ident = ERR0111;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "SimplePump LibraryItem not found",
                                                      "Failed to find the SimplePump library item.",
                                                      "Check inputs."));
             ident = ERR0112;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Soil LibraryItem not found",
                                                      "Failed to find the Soil library item.",
                                                      "Check inputs."));
             ident = ERR0113;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Tank LibraryItem not found",
                                                      "Failed to find the Tank library item.",
                                                      "Check inputs."));
             ident = ERR0114;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "TurboPump LibraryItem not found",
                                                      "Failed to find the TurboPump library item.",
                                                      "Check inputs."));
             ident = ERR0115;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Valve LibraryItem not found",
                                                      "Failed to find the Valve library item.",
                                                      "Check inputs."));
             // The title, not the description, holds a {0} placeholder here. Info returns it
             // unformatted, so any filling in of the nominal bore is left to the caller.
             ident = ERR0116;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Nominal bore  = \"{0}\" was not found",
                                                      "Failed to find the pipe in the pipe schedule.",
                                                      "Shoot me now."));
          // CoolProp Error Messages
             ident = ERR0117;
             // ERR0117 to ERR0119 all use the title "Fluid property calculation failed.". Only the
             // description tells apart an out-of-range temperature, an out-of-range pressure, or
             // an unspecified failure.
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Fluid property calculation failed.",
                                                      "The fluid property calculation failed because the temperature is out of range.",
                                                      "..."));
             ident = ERR0118;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Fluid property calculation failed.",
                                                      "The fluid property calculation failed because the pressure is out of range.",
                                                      "..."));
             ident = ERR0119;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Fluid property calculation failed.",
                                                      "The fluid property calculation failed.",
                                                      "Contact support."));
             // ERR0120 to ERR0123 cover the accumulator and the storage tank each being fully
             // drained or fully filled. They share the remedial "Check inputs.".
             ident = ERR0120;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "The accumulator drained completely.",
                                                      "The accumulator is completely drained.",
                                                      "Check inputs."));
             ident = ERR0121;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "The accumulator is fully filled.",
                                                      "The accumulator is fully filled.",
                                                      "Check inputs."));
             ident = ERR0122;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "The storage tank drained completely.",
                                                      "The storage tank is completely drained.",
                                                      "Check inputs."));
             ident = ERR0123;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "The storage tank is fully filled.",
                                                      "The storage tank is fully filled.",
                                                      "Check inputs."));

             // ERR0124 and ERR0125 share the title "Gas flows into the pipeline.". Only the
             // description says whether the flow is upstream or downstream of the storage tank.
             ident = ERR0124;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Gas flows into the pipeline.",
                                                      "Gas flows into the pipeline upstream the storage tank.",
                                                      "Check inputs."));
             ident = ERR0125;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Gas flows into the pipeline.",
                                                      "Gas flows into the pipeline downstream the storage tank.",
                                                      "Check inputs."));
             // ERR0126 and ERR0127 report a node object that is not part of the network. They
             // differ in which of the two object kinds is named.
             ident = ERR0126;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "NodeFlow not found",
                                                      "The NodeFlow is not part of the network.",
                                                      "Check inputs."));
             ident = ERR0127;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "NodeInformation not found",
                                                      "The NodeInformation is not part of the network.",
                                                      "Check inputs."));
             // ERR0128 to ERR0130 carry identical title, description and remedial text. So the
             // ident is the only field that tells these three entries apart.
             ident = ERR0128;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Just a place holder",
                                                      "I will grow up to be a real fixed error.",
                                                      "Shoot me now."));
             ident = ERR0129;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Just a place holder",
                                                      "I will grow up to be a real fixed error.",
                                                      "Shoot me now."));
             ident = ERR0130;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Just a place holder",
                                                      "I will grow up to be a real fixed error.",
                                                      "Shoot me now."));
             // ERR0131 and ERR0132 name the same item kinds as ERR0111 and ERR0114, but under
             // different idents and with more specific remedial text. A caller gets whichever
             // entry matches the ident it raises.
             ident = ERR0131;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "SimplePumpLibraryItem not found",
                                                      "Failed to find the simple pump library item.",
                                                      "Check that the input file contains a defintion for this simple pump library item."));
             ident = ERR0132;
             warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "TurboPumpLibraryItem not found",
                                                      "Failed to find the Turbo pump library item.",
                                                      "Check that the input file contains a defintion for this Turbo pump library item."));
             // ERR0133 to ERR0138 repeat the conditions of ERR0120 to ERR0125 under separate
             // idents. Their descriptions end in "!" and their remedial is "...".
             ident = ERR0133;
            warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "The accumulator is completely drained.",
                                                      "The accumulator is completely drained!",     
                                                      "...")); 
             ident = ERR0134;
            warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "The accumulator is fully filled.",
                                                      "The accumulator is fully filled!",     
                                                      "...")); 
             ident = ERR0135;
            warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "The storage tank is completely drained.",
                                                      "The storage tank is completely drained!",     
                                                      "...")); 
             ident = ERR0136;
            warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "The storage tank is fully filled.",
                                                      "The storage tank is fully filled!",     
                                                      "...")); 
             ident = ERR0137;
            warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Gas flows into the pipeline upstream of the storage tank.",
                                                      "Gas flows into the pipeline upstream of the storage tank!",     
                                                      "...")); 
             ident = ERR0138;
            warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Gas flows into the pipeline downstream of the storage tank.",
                                                      "Gas flows into the pipeline downstream of the storage tank!",     
                                                      "...")); 
             // This covers the same condition as WARN0026, the storage tank at vapour state, but
             // registered as an error ident. Callers raise one or the other by choosing the ident.
             ident = ERR0139;
            warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "The storage tank works at vapour state.",
                                                      "The storage tank works at vapour state!",     
                                                      "...")); 
             // ERR9999 is the last entry. After this line the dictionary holds 65 entries, one per
             // public ident field.
             ident = ERR9999;
            warnErrs.Add(ident, new WarnErrFixedInfo(ident,
                                                      "Just a place holder",
                                                      "I will grow up to be a real fixed error.",     
                                                      "Shoot me now.")); 
        }
        /// <summary>
        /// Resolves an ident to its fixed information. A known ident gets the shared catalogue
        /// instance. Any other string gets a new fallback object based on WARN0000, so a non-null
        /// ident never produces an exception or a null result. A null ident throws
        /// ArgumentNullException from ContainsKey, because Dictionary does not accept null keys.
        /// </summary>
        public static IWarnErrFixedInfo Info(string ident) {
            // The match is exact and case-sensitive under the default comparer. So "warn0011" or
            // "WARN0011 " with a trailing space is not found and takes the fallback path.
            if (! warnErrs.ContainsKey(ident)) {
                // Example: Info("WARN9999") is not registered. It returns an object whose
                // WarnErrIdent is "WARN0000", whose title is "Unrecognised warning ident", and
                // whose description is "Warning ident 'WARN9999' is not known". Callers that read
                // WarnErrIdent see WARN0000, not the ident they asked for.
                return customisedWarningZero(ident);
            }
            // The same instance is returned on every call for a given ident. Its setters are
            // protected, so callers holding it through the interface cannot change the catalogue
            // text.
            return warnErrs[ident];
        }

        /// <summary>
        /// All known warning and error idents
        /// </summary>
        public static IEnumerable<string> Idents
        {
            // Each enumeration runs this iterator again over the live key collection. No copy is
            // taken, and nothing runs until the caller starts iterating.
            get
            {
                // Keys come out in the dictionary's enumeration order, which the Dictionary
                // contract does not define. Callers needing a fixed order should sort the result.
                // Because nothing changes warnErrs after the static constructor, enumeration here
                // cannot meet a collection modified mid-loop.
                foreach (string i in warnErrs.Keys)
                {
                    // Only ident strings are exposed. To get the text for each one, a caller
                    // passes it back to Info.
                    yield return i;
                }
            }
        }

        /// <summary>
        /// Builds the fallback used by Info for unknown idents. It copies the WARN0000 entry and
        /// formats that entry's description with the unknown ident, leaving the title and remedial
        /// as they are. A new object is created on each call, so the shared WARN0000 entry is never
        /// changed.
        /// </summary>
        static IWarnErrFixedInfo customisedWarningZero(string ident) {
             // The key is read through the public WARN0000 field at call time. So the entry is
             // found only while that field still holds the string it was registered under in the
             // static constructor.
             var info = warnErrs[WARN0000];
             // string.Format treats only the description as a format string. The ident is inserted
             // verbatim, so braces inside an unknown ident do not cause a FormatException.
             return new WarnErrFixedInfo(info.WarnErrIdent, info.Title, string.Format(info.Description, ident), info.Remedial);
        }
    }
}
