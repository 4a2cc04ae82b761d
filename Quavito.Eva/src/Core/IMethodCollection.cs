/*
 * Declares a list of methods for a class or a field. It can be filtered by argument types,
 * argument values, field or method kind. The filters return collections, while GetMethodByType
 * returns a single method of one kind.
 */
using System;
using System.Collections;

namespace Quavito.Eva.Core
{
	public interface IMethodCollection : IApplicationBoundObject, IEnumerable
	{
		IMetaClass MetaClass{get;}

		IMetaField MetaField{get;}

		IMethod this[int index] {get;}

		int Count {get;}

		IMethodCollection GetMethodsByParameterTypes(Type[] parameterTypes, MethodType methodType);

		IMethodCollection GetMethodsByParameters(object[] parameters, MethodType methodType);

		IMethodCollection GetMethodsByParameterTypes(Type[] parameterTypes);

		IMethodCollection GetMethodsByParameters(object[] parameters);

		IMethodCollection GetMethodsByMetaField(IMetaField metaField);

		IMethodCollection GetMethodsByType(MethodType methodType);

		IMethod GetMethodByType(MethodType methodType);

		void Add(IMethod method);

		void Remove(IMethod method);
	}
}
