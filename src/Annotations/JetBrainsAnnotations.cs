/*
 * Declares attribute classes that hold no logic. Only two of them store data: a required flag and
 * a base type. Each AttributeUsage limits where its attribute may be placed, and
 * BaseTypeRequiredAttribute allows several uses on one class.
 */
using System;

namespace SolviTec.Annotations
{
// ReSharper disable once CheckNamespace
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class InvokerParameterNameAttribute : Attribute
    {
        public InvokerParameterNameAttribute() { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class LocalizationRequiredAttribute : Attribute
    {
        /// <summary>
        /// The parameterless form chains to the bool constructor, so a bare [LocalizationRequired]
        /// means Required is true.
        /// </summary>
        public LocalizationRequiredAttribute() : this(true) { }
        public LocalizationRequiredAttribute(bool required) => Required = required;
        /// <summary>
        /// Only the constructor assigns Required, so the value is fixed once the object is built.
        /// </summary>
        public bool Required { get; private set; }
    }
    // ReSharper disable once CheckNamespace
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface)]
    public sealed class CannotApplyEqualityOperatorAttribute : Attribute { }
    // ReSharper disable once CheckNamespace
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    [BaseTypeRequired(typeof(Attribute))]
    public sealed class BaseTypeRequiredAttribute : Attribute
    {
        /// <summary>
        /// A null baseType is stored as is; the NotNull mark adds no check here.
        /// </summary>
        public BaseTypeRequiredAttribute([NotNull] Type baseType) => BaseType = baseType;
        [NotNull] public Type BaseType { get; private set; }
    }
    // ReSharper disable once CheckNamespace
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Delegate | AttributeTargets.Field)]
    public sealed class NotNullAttribute : Attribute { }
    // ReSharper disable once CheckNamespace
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class InstantHandleAttribute : Attribute { }
    // ReSharper disable once CheckNamespace
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class PureAttribute : Attribute { }
}
