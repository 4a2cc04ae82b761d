/*
 * Declares a reflected method tied to a class or a field, with its method kind. It can be invoked
 * on an instance with one argument, an array of arguments or none, and matched against argument
 * types or values.
 */
using System;

using Quavito.Reflection;

namespace Quavito.Eva.Core
{
	public interface IMethod : IApplicationBoundObject
	{
		IMetaClass MetaClass{get;}

		IMetaField MetaField{get;}

		MethodReflector Reflector{get;}

		MethodType MethodType{get;}

		string FullName{get;}

		string Name{get;}

		Type Type{get;}

		bool IsClassMethod{get;}

		bool IsFieldMethod{get;}

		object Invoke(object instance, object[] parameters);

		object Invoke(object instance, object parameter);

		object Invoke(object instance);

		bool MatchesParameterTypes(Type[] parameterTypes);

		bool MatchesParameters(object[] parameters);
	}
}
