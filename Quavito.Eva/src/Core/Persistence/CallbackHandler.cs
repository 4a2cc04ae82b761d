/*
 * Scans a type's instance methods once for callback attributes and sorts them into a before-create
 * list and a before-update list, which Execute later invokes reflectively on a data object's
 * instance. A list stays null until a method of its kind is found, and both Execute and
 * HasInsertCallbacks rely on that. A failing callback forces the context's transaction to roll
 * back before the error is rethrown.
 */
using System; 
using System.Collections;
using System.Diagnostics;
using System.Reflection;
using Quavito.Goma;
using Quavito.Goma.Attributes;
using Quavito.Services.Exceptions;
using Quavito.Eva.Core.Persistence.Common;

namespace Quavito.Eva.Core.Persistence {
    /// <summary>
    /// Collects and invokes the callback methods of a type.
    /// </summary>
    internal class CallbackHandler
    {
	private ArrayList    updateCallbacks_;
	private ArrayList    insertCallbacks_;
		
	public CallbackHandler(Type type) {
	    if (type == null) {
		throw new ArgumentNullException("type is not set");
	    }
	    // Without DeclaredOnly this also returns inherited public and protected methods, but a
	    // base type's private methods are not returned.
	    foreach(MethodInfo mei in type.GetMethods(BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic)){
		foreach (object attrib in mei.GetCustomAttributes(false)) {
		    CallbackAttribute callbackAttrib = attrib as CallbackAttribute;
		    if (callbackAttrib != null) {
			// Any attributed method that takes parameters is rejected, whatever its callback type.
			if (mei.GetParameters().Length > 0) {
			    throw new Quavito.Eva.Core.Persistence.Exception(ExceptionType.Error, "Callback method '" + mei.Name + "' of type '" + type.FullName + "' must not " + " have a parameter.");
			}
		
			// Callback types other than these two are ignored.
			switch(callbackAttrib.CallbackType) {
			case CallbackType.BeforeCreate: 
			    if (insertCallbacks_ == null)
				insertCallbacks_ = new ArrayList();
			    insertCallbacks_.Add(mei);
			    break;
			case CallbackType.BeforeUpdate:
			    if (updateCallbacks_ == null)
				updateCallbacks_ = new ArrayList();
			    updateCallbacks_.Add(mei);
			    break;
			}
		    }
		}
	    }
	}

	public void Execute(IData data, CallbackType callbackType) {
	    ArrayList list = null;
	    switch(callbackType) {
	    case CallbackType.BeforeCreate:
		list = insertCallbacks_;		
		break;
	    case CallbackType.BeforeUpdate:
		list = updateCallbacks_;
		break;
	    }
    			
	    if (list != null) { // list wird nicht gefunden, wenn es keine entsprechenden Methoden gibt.
		// Data is checked only when there are callbacks to run, so null data with no matching
		// callbacks passes without error.
		if (data == null) {
		    throw new ArgumentNullException("data is not set");
		}
		foreach (MethodInfo method in list) {
		    try {
			if (GomaTrace.CallbackCall.TraceVerbose){
			    string trace = "Callback method '"+data.Instance.GetType().FullName + "." + method.Name + "' on instance with oid: " + (data as Data).OidValue.ToString();
			    GomaTrace.WriteLine(trace);
			}
			method.Invoke(data.Instance, null);
		    }catch(System.Reflection.TargetInvocationException e) {
			data.Context.Transaction.ForceRollback();
			if (e.InnerException != null) {
			    ExceptionServices.SetInnerStackTrace(e);
			    // Throws the callback's own exception rather than the reflection wrapper.
			    throw e.InnerException;
			}else{
			    throw;
			}
		    }catch {
			data.Context.Transaction.ForceRollback();
			throw;
		    }			   
		}
	    }					    
	}
	internal bool HasInsertCallbacks {
	    get{ return insertCallbacks_ != null;}
	}
    }
}
