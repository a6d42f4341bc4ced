/*
 * Creates objects by emitting small dynamic methods that call a constructor directly. One path
 * handles parameterless constructors, and the other unpacks an object array into constructor
 * arguments. Each NewInstance call builds a fresh dynamic method and delegate, then invokes it
 * once. The caller's array goes straight into the emitted code, so its length and element types
 * must match the chosen constructor.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;

namespace DorlaTo.Start
{
    public static class FastActivator
    {
        #region 无参数构造函数调用

        public static object NewInstance(Type type)
        {
            // GetConstructor finds only a public parameterless constructor and returns null when
            // the type has none.
            var target = type.GetConstructor(Type.EmptyTypes);
            return CreateDelegate(target)();
        }

        /// <summary>
        /// 创建一个无参数构造函数的委托
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        private static MethodInvoker CreateDelegate(ConstructorInfo target)
        {
            // The method takes no arguments and is attached to the constructor's declaring type.
            var method = new DynamicMethod(string.Empty, typeof(object), new Type[0], target.DeclaringType);
            var ilgen = method.GetILGenerator();
            // The new object passes through local 0 before it is returned, leaving the same value
            // on the stack as a direct return.
            ilgen.DeclareLocal(target.DeclaringType);
            ilgen.Emit(OpCodes.Newobj, target);
            ilgen.Emit(OpCodes.Stloc_0);
            ilgen.Emit(OpCodes.Ldloc_0);
            ilgen.Emit(OpCodes.Ret);
            return (MethodInvoker)method.CreateDelegate(typeof(MethodInvoker));
        }

        public delegate object MethodInvoker();

        #endregion


        #region 参数构造函数调用

        public static object NewInstance(Type type, params object[] parameters)
        {
            var func = BuildParamterConstructorDelegate(type);
            return func(parameters);
        }

        private static ParamsConstructorDelegate BuildParamterConstructorDelegate(Type type)
        {
            var method = new DynamicMethod(".ctor", type, new[] { typeof(object[]) });
            var ilgen = method.GetILGenerator();

            // Takes the first public constructor in the array GetConstructors returns. Its
            // parameter list decides how many array elements are read and how each is converted.
            var constructor = type.GetConstructors()[0];
            var paramters = constructor.GetParameters();
            for (int i = 0; i < paramters.Length; i++)
            {
                // For each parameter i, the code pushes the array and the index i, then loads
                // element i. Indices 0 to 8 use the short constant opcodes, and larger indices use
                // Ldc_I4 with i.
                ilgen.Emit(OpCodes.Ldarg_0);
                switch (i)
                {
                    case 0:
                        ilgen.Emit(OpCodes.Ldc_I4_0);
                        break;
                    case 1:
                        ilgen.Emit(OpCodes.Ldc_I4_1);
                        break;
                    case 2:
                        ilgen.Emit(OpCodes.Ldc_I4_2);
                        break;
                    case 3:
                        ilgen.Emit(OpCodes.Ldc_I4_3);
                        break;
                    case 4:
                        ilgen.Emit(OpCodes.Ldc_I4_4);
                        break;
                    case 5:
                        ilgen.Emit(OpCodes.Ldc_I4_5);
                        break;
                    case 6:
                        ilgen.Emit(OpCodes.Ldc_I4_6);
                        break;
                    case 7:
                        ilgen.Emit(OpCodes.Ldc_I4_7);
                        break;
                    case 8:
                        ilgen.Emit(OpCodes.Ldc_I4_8);
                        break;
                    default:
                        ilgen.Emit(OpCodes.Ldc_I4, i);
                        break;
                }
                ilgen.Emit(OpCodes.Ldelem_Ref);
                var paramType = paramters[i].ParameterType;
                // Value types are unboxed and reference types are cast. For example, with a
                // (string, int) constructor and args {"a", 5}, element 0 is cast to string and
                // element 1 is unboxed to int.
                ilgen.Emit(paramType.IsValueType ? OpCodes.Unbox_Any : OpCodes.Castclass, paramType);
            }

            // All converted arguments are now on the stack in parameter order, so newobj calls the
            // constructor with them.
            ilgen.Emit(OpCodes.Newobj, constructor);
            ilgen.Emit(OpCodes.Ret);
            return (ParamsConstructorDelegate)method.CreateDelegate(typeof(ParamsConstructorDelegate));
        }
        public delegate object ParamsConstructorDelegate(params object[] parameters);

        #endregion
    }
}
