/*
 * Property page contract with a data update step and a help request.
 */
namespace Melleren.Panels
{
	interface IPropertyPage
	{
		bool UpdateData();
		bool ShowHelp();
	}
}
