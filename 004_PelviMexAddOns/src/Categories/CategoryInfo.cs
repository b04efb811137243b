
/*
 * Declares twelve empty public classes with no fields or methods, so each differs from the others
 * only by its type and shares no common base but object.
 */
namespace PelviMex.AddOns.Categories
{
	public class HealthCategoryType
	{

	}

	public class DiagnosticsCategoryType
	{

	}

	public class SecurityCategoryType
	{

	}



	public class InformationCategoryType
	{

	}

	public class NewsCategoryType
	{

	}

	public class ValueCategoryType
	{

	}

	public class AccessoriesCategoryType
	{

	}

	public class WelcomeCategoryType
	{

	}

	/// <summary>
	/// Like the others, this class has only the implicit parameterless constructor, and it is
	/// unrelated to NonCriticalAlertCategoryType beyond the name.
	/// </summary>
	public class CriticalAlertCategoryType
	{

	}

	public class NonCriticalAlertCategoryType
	{

	}

	public class SupportCategoryType
	{

	}

	public class TrackingFilterCategoryType
	{

	}
}
