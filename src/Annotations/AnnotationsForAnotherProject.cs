using System;

namespace SolviTec.Annotations
{
	/// <summary>
	///   Indicates the type of parameter validation used with the Assert annotation.
	/// </summary>
	public enum AssertionConditionType
	{
		/// <summary>
		///   Indicates that the marked parameter should be evaluated to true.
		/// </summary>
		IS_TRUE = 0,
		/// <summary>
		///   Indicates that the marked parameter should be evaluated to false.
		/// </summary>
		IS_FALSE = 1,
		/// <summary>
		///   Indicates that the marked parameter should be evaluated to null value.
		/// </summary>
		IS_NULL = 2,
		/// <summary>
		///   Indicates that the marked parameter should be evaluated to not null value.
		/// </summary>
		IS_NOT_NULL = 3,
	}

	/// <summary>
	/// UpdatedContent includes the ModifyExistingContent bit: 2 | 4 = 6.
	/// </summary>
	[Flags]
	public enum CollectionAccessType
	{
		None = 0,
		Read = 1,
		ModifyExistingContent = 2,
		UpdatedContent = ModifyExistingContent | 4
	}

	[Flags]
	public enum ImplicitUseKindFlags
	{
		/// <summary>
		/// Equals 1 | 2 | 4 = 7. InstantiatedNoFixedConstructorSignature (8) is not part of it.
		/// </summary>
		Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
		Access = 1,
		Assign = 2,
		InstantiatedWithFixedConstructorSignature = 4,
		InstantiatedNoFixedConstructorSignature = 8,
	}

	/// <summary>
	/// Specify what is considered to be used implicitly.
	/// </summary>
	[Flags]
	public enum ImplicitUseTargetFlags
	{
		/// <summary>
		/// Default is Itself (1), not WithMembers (3).
		/// </summary>
		Default = Itself,
		Itself = 1,
		/// <summary>Members of entire type were used.</summary>
		Members = 2,
		/// <summary>Entire type was used with all its members.</summary>
		WithMembers = Itself | Members
	}
}
