// Stand-in for the safety controller library's __Datatypes namespace: the kinds of field that Main names.
namespace __Datatypes
{
	public enum FieldType
	{
		System,
		SafeVariable,
		StandardInput,
		SafeInput,
		SafeOutput,
		StandardOutput,
		Constant
	}
}
