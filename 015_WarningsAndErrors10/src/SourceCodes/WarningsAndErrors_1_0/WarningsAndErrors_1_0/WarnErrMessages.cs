using System;
using System.Collections.Generic;

namespace NormeMex.WarningsAndErrors {

    /// <summary>
    /// The warning and error fixed info object
    /// </summary>
     public class WarnErrFixedInfo : IWarnErrFixedInfo {
         /// <summary>
        /// Shadow variable for <see cref="IWarnErrFixedInfo.WarnErrIdent"/>
         /// </summary>
         public string WarnErrIdent { get; protected set; }
         /// <summary>
        /// Shadow variable for <see cref="IWarnErrFixedInfo.Title"/>
         /// </summary>
         public string Title { get; protected set; }
         /// <summary>
        /// Shadow variable for <see cref="IWarnErrFixedInfo.Description"/>
         /// </summary>
         public string Description { get; protected set; }
         /// <summary>
        /// Shadow variable for <see cref="IWarnErrFixedInfo.Remedial"/>
         /// </summary>
         public string Remedial { get; protected set; }
         /// <summary>
         /// Constructor - with all possibilities, remedial being optional
         /// </summary>
         /// <param name="i">WarnErrIdent</param>
         /// <param name="t">Title</param>
         /// <param name="d">Description</param>
         /// <param name="r">Remedial</param>
         public WarnErrFixedInfo(string i, string t, string d, string r = "") {
             // Values are stored as passed, without checks, so a null stays null. The setters are
             // protected, so after construction only a derived class can change these four
             // properties.
             WarnErrIdent = i;
             Title = t;
             Description = d;
             Remedial = r;
         }
     }

     /// <summary>
     /// The external (to the calculator) full information for a warning or an error
     /// </summary>
     public class WarnErrFullInfo : WarnErrFixedInfo, IWarnErrFullInfo {
         /// <summary>
         /// Constructor
         /// </summary>
         /// <param name="starter">Type defining fixed information</param>
         public WarnErrFullInfo(IWarnErrFixedInfo starter) : base(starter.WarnErrIdent, starter.Title, starter.Description, starter.Remedial) {
         }
         /// <summary>
         /// Constructor
         /// </summary>
         /// <param name="starter">Type defining fixed information</param>
         /// <param name="warnTime">Time stamp (in seconds)</param>
         /// <param name="affectedIds">Identifiers of affected entities (Guids)</param>
         public WarnErrFullInfo(IWarnErrFixedInfo starter, double warnTime, IEnumerable<Guid> affectedIds) : base(starter.WarnErrIdent, starter.Title, starter.Description, starter.Remedial) {
             // The one-argument constructor leaves WarnErrTime at 0 and AffectedIds null, while
             // this one sets both. Both constructors leave CalcMessage and CalcRemedial null and
             // Severity at Unset.
             WarnErrTime = warnTime;
             // The sequence reference is kept as given. A lazily evaluated sequence is therefore
             // re-run on each enumeration and reflects later changes to its source.
             AffectedIds = affectedIds;
         }
         /// <summary>
        /// Shadow to ensure change enabled (and implementation of interface)
         /// </summary>
         public double WarnErrTime { get; set; }
         /// <summary>
         /// Shadow to ensure change enabled (and implementation of interface)
         /// </summary>
         public IEnumerable<Guid> AffectedIds { get; set; }
         /// <summary>
        /// Shadow to ensure change enabled (and implementation of interface)
         /// </summary>
         public string CalcMessage { get; set; }
         /// <summary>
        /// Shadow to ensure change enabled (and implementation of interface)
         /// </summary>
         public string CalcRemedial { get; set; }
         /// <summary>
         /// Settable here although the interface exposes only a getter. Code holding an
         /// IWarnErrFullInfo can read the severity but needs this class to change it.
         /// </summary>
         public MessageSeverity Severity { get; set; }
    }

    /// <summary>
    /// The external (to the calculator) interface for the fixed information
    /// </summary>
    public interface IWarnErrFixedInfo {
        /// <summary>
        /// String token to identifier the warning or error
        /// </summary>
        string WarnErrIdent { get; }
        /// <summary>
        /// Title
        /// </summary>
        string Title { get; }
        /// <summary>
        /// Description
        /// </summary>
        string Description { get; }
        /// <summary>
        /// Remedial Action
        /// </summary>
        string Remedial { get; }
    }

    /// <summary>
    /// The external (to the calculator) interface for the full object
    /// </summary>
    public interface IWarnErrFullInfo : IWarnErrFixedInfo {
        /// <summary>
        /// The time stamp (in seconds)
        /// </summary>
        double WarnErrTime { get; set; }
        /// <summary>
        /// Guids of the affected parts of the network
        /// </summary>
        IEnumerable<Guid> AffectedIds { get; set; }
        /// <summary>
        /// The end-user message (calculator pass-through), normally containing optional substitutions
        /// </summary>
        string CalcMessage { get; set; }
        /// <summary>
        /// The end-user remedial action (calculator pass-through) , normally containing optional substitutions
        /// </summary>
        string CalcRemedial { get; set; }
        /// <summary>
        /// Get-only, unlike the other members of this interface, which are all settable.
        /// </summary>
        MessageSeverity Severity { get; }
    }

    /// <summary>
    /// Unset is the first member and so the default value 0. A WarnErrFullInfo reports Unset until
    /// Severity is assigned.
    /// </summary>
    public enum MessageSeverity {
        Unset,
        Info,
        Warning,
        Error
    }
}
