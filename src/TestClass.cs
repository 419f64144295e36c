/*
 * On Awake, logs, replaces any serialized helper with a new TestClassInner, and has that helper
 * log a greeting.
 */
using UnityEngine;

[System.Serializable]
public class TestClassInner {
	public virtual void SayHi(){
		Debug.Log("TestClassInner say hi ..");
	}
}

public class TestClass : MonoBehaviour {
	public TestClassInner testClassInner;
    public virtual void Awake(){
    	Debug.Log("TestClass awake ...");
    	this.testClassInner = new TestClassInner();
    	testClassInner.SayHi();
    }
    
    public virtual void Main(){
		
	}
}
