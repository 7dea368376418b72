/// <summary>
/// Names one Animator parameter, a type string and the boxed value to write to it.
/// </summary>
public class AnimTransition {
	
	public AnimTransition(string _name, string _type, object _value)  {
		fieldName = _name;
		fieldType = _type;
		fieldValue = _value;
	}
	
	public string fieldName;
	public string fieldType;
	public object fieldValue;
}
