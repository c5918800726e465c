// Part of the stand-in for Visual Studio (see Program.cs). Makes a working object for one of the
// IDE's COM interfaces out of a plain class: each call on the interface goes to the target's public
// method of the same name (a property's get_X and set_X included).
using System;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace VsHost
{
	public class ComObject : RealProxy
	{
		private readonly object target;

		private ComObject(Type type, object target) : base(type)
		{
			this.target = target;
		}

		public static T Make<T>(object target)
		{
			return (T)new ComObject(typeof(T), target).GetTransparentProxy();
		}

		/// <summary>
		/// The plain object behind a proxy that Make returned.
		/// </summary>
		public static T TargetOf<T>(object proxy)
		{
			return (T)((ComObject)RemotingServices.GetRealProxy(proxy)).target;
		}

		public override IMessage Invoke(IMessage msg)
		{
			IMethodCallMessage call = (IMethodCallMessage)msg;
			object[] args = call.Args;
			MethodInfo method = null;
			foreach (MethodInfo m in target.GetType().GetMethods())
				if (m.Name == call.MethodName && m.GetParameters().Length == args.Length)
					method = m;
			if (method == null)
				return new ReturnMessage(new NotImplementedException(call.MethodName), call);
			try
			{
				object result = method.Invoke(target, args);
				return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
			}
			catch (TargetInvocationException e)
			{
				return new ReturnMessage(e.InnerException, call);
			}
		}
	}
}
