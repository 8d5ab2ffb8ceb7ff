/*
 * A test panel that runs the typed expression through RPNCalc and shows its result or "error". It
 * then runs a fixed expression through FunctionExtension, whose GetValue calls and _$Value
 * variable are answered by the callbacks below.
 */
using System;
using UnityEngine;

public class ParserTestScript : MonoBehaviour {
	
	public UIInput _expInp;
	public UILabel _rpnLbl;
	public UILabel _resultLbl;
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
	
	}
	
	
	private float GetValue(float a, float b)
	{
		return a+b;
	}
	
	public void OnParseClick()
	{
		RPNCalc test = new RPNCalc();
		
		if(test.parse(_expInp.value))
		{
			_rpnLbl.text = "RPNCalc: " + test.calculateResult().ToString();	
		}
		else
		{
			_rpnLbl.text = "RPNCalc: error";	
		}
		
		FunctionExtension funcParse = new FunctionExtension();
		
		funcParse.setFunctionsCallback(onCallbackFunction);
		funcParse.setVariablesCallback(onCallbackVariable);
		
		// Inner call first: args "5" and "3" give "8"; outer [8, 5] gives "13"; the text left is
		// "(10 / 13)*2".
		string exp = "(10 / ?GetValue[?GetValue[(2+3), 3], 5])*_$Value";
		funcParse.parse(exp);
		
		
		_resultLbl.text = funcParse.calculate().result;
	}
	
	public void onCallbackFunction(CallbackResult result)
	{		
		Function func = (Function)result.data;
		
		if(func.method == "GetValue")
		{
			// Any other argument count returns the text "GetValue error", which stays in the
			// expression.
			if(func.argumentsObject.Count == 2)
			{		
				result.functionResult.result = GetValue(
					Convert.ToSingle(func.argumentsObject[0].body), 
					Convert.ToSingle(func.argumentsObject[1].body)).ToString();
			}
			else
			{
				result.functionResult.result = "GetValue error";		
			}		
		}
	}
	
	public void onCallbackVariable(CallbackResult result)
	{
		
		string variable = (string)result.data;
		
		// Any other name leaves the result null, which is appended as nothing.
		if(variable == "_$Value")
		{				
			result.functionResult.result = "2";		
		}
	}
}
