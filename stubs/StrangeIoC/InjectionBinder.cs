// Stand-in for strange IoC's InjectionBinder (used by Config.Binder): a small real binder with only
// the members that the project calls (Bind<T>().To<T2>().ToSingleton(), ToValue, GetInstance<T>,
// GetBinding<T>).
using System;
using System.Collections.Generic;

namespace strange
{
	public interface IInjectionBinding
	{
		Type Key { get; }
		IInjectionBinding To<T>();
		IInjectionBinding ToSingleton();
		IInjectionBinding ToValue(object value);
		object GetInstance();
	}

	public class InjectionBinding : IInjectionBinding
	{
		private Type myValueType;
		private object myValue;
		private bool mySingleton;

		public InjectionBinding(Type key)
		{
			Key = key;
			myValueType = key;
		}

		public Type Key { get; }

		public IInjectionBinding To<T>()
		{
			myValueType = typeof(T);
			return this;
		}

		public IInjectionBinding ToSingleton()
		{
			mySingleton = true;
			return this;
		}

		public IInjectionBinding ToValue(object value)
		{
			myValue = value;
			mySingleton = true;
			return this;
		}

		public object GetInstance()
		{
			if (myValue != null)
			{
				return myValue;
			}
			// Instances are made only with their constructor, and no [Inject] members are filled,
			// unlike strange IoC, whose binder injects dependencies into what it creates.
			var instance = Activator.CreateInstance(myValueType, true);
			if (mySingleton)
			{
				myValue = instance;
			}
			return instance;
		}
	}

	public class InjectionBinder
	{
		private readonly Dictionary<Type, IInjectionBinding> myBindings = new Dictionary<Type, IInjectionBinding>();

		public IInjectionBinding Bind<T>()
		{
			var binding = new InjectionBinding(typeof(T));
			lock (myBindings)
			{
				myBindings[typeof(T)] = binding;
			}
			return binding;
		}

		public IInjectionBinding GetBinding<T>()
		{
			lock (myBindings)
			{
				return myBindings.TryGetValue(typeof(T), out var binding) ? binding : null;
			}
		}

		public T GetInstance<T>()
		{
			var binding = GetBinding<T>();
			if (binding == null)
			{
				throw new InvalidOperationException("No binding for " + typeof(T));
			}
			return (T)binding.GetInstance();
		}
	}
}
