using System;
using System.ComponentModel;

namespace ZenlaRen.History
{
		public interface INHistoryGUIDPool
	{
    // Resolve a possibly abstract class or declared type to the declared type of object being stored.
    INHistoryTarget ResolveTarget (Type type, Guid id);
    INHistoryTargetCollection ResolveCollection (Type type, Guid id);
	}

		public interface INHistoryTarget
	{
    Guid GetGUID ();
    void OnFieldChange (string fieldName, FieldCategoryMask mask);
    void OnNestedFieldChange (string fieldName, string[] nestedObjectPath);
    void OnStateChange ();
    void OnNestedStateChange (string[] nestedObjectPath);
    void OnAfterAdd();
    void OnBeforeDelete ();
	}

		public interface INHistoryTargetCollection
	{
    Guid GetGUID ();
    INHistoryTarget AddTarget (int index, Type type, Guid id);
    void DeleteTarget (int index);
    int GetTargetIndex (INHistoryTarget target);
	}
    
    /// <remarks>
    /// The purpose of the FieldCategoryMask is to combine the different field changes into aggregate
    /// categories so as to allow the undo to apply the correct level of undo dependencies.
    /// </remarks>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum FieldCategoryMask
    {
      // Inside one value the order of the names matters: they stand sorted by value, and
      // Enum.ToString (on Mono a binary search over them) gives each value its own name, not an alias.

      // Names the diagram records its changes under. A change of location, size, bounds or link
      // points is a change of the path geometry.
      Geometry = Path,
      LocSize = Path,
      ModelCoordinates = Path,
      /// <summary>
      /// Each category is a separate bit, so several can be combined with | and tested with &amp;;
      /// e.g. Path | Appearance is 0x05. No Flags attribute is applied, so ToString of such a
      /// combination gives the number.
      /// </summary>
      Path = 0x01,
      Node = Path,
      LINK_POINTS = Path,
      Relationship = 0x02,
      Appearance = 0x04,
      TrackerFields = Selection,
      Selection = 0x08,
      Nested = 0x10,
      Misc = 0x20,
      ZOrder = Misc,
      Permissions = Misc,
      Security = Misc,
      UserInput = Misc
    }
}
