using System;

namespace NewClientWpf.Model.Annotations
{
    /// <summary>
    /// 运行时行为的隐式使用
    /// </summary>
	[Flags]
	public enum ImplicitUseKindFlags
	{
		/// <summary>
		/// Combines 1, 2 and 4 into 7; InstantiatedNoFixedConstructorSignature (8) is left out.
		/// </summary>
		Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

		/// <summary>
		/// 访问标记类型成员或标记本身（例如：字段，属性）
		/// </summary>
		Access = 1,
		
		/// <summary>
		/// 只分配成员
		/// </summary>
		Assign = 2,

		/// <summary>
		/// 使用标记的类的实例化，将阻止链接器修剪不带构造函数的类
		/// </summary>
		InstantiatedWithFixedConstructorSignature = 4,

		/// <summary>
		/// 使用标记的类的实例化，出现构造特征，例如：序列化构造器
		/// </summary>
		InstantiatedNoFixedConstructorSignature = 8
	}

	/// <summary>
	/// 隐含使用的目标
	/// </summary>
	[Flags]
	public enum ImplicitUseTargetFlags
	{
		/// <summary>
		/// 默认隐式使用目标是整个类型声明。
		/// </summary>
		Default = ImplicitUseTargetFlags.Itself,

		/// <summary>
		/// 整个类型声明是隐式使用的目标
		/// </summary>
		Itself = 1,

		/// <summary>
		/// 类型成员是隐式使用的目标
		/// </summary>
		Members = 2,

		/// <summary>
		/// 包含类型成员的类型声明是隐式使用的目标。
		/// </summary>
		WithMembers = Itself | Members
	}

	/// <summary>
	/// 指定类型链接的集合访问类型。
	/// </summary>
	[Flags]
	public enum CollectionAccessType
	{
		/// <summary>
		/// 类型链接不支持集合访问。
		/// </summary>
		None = 0,

		/// <summary>
		/// 表示该方法表现的是读访问集合内容。
		/// </summary>
		Read = 1,

		/// <summary>
		/// 表示该方法表现的是改动的集合内容，但不修改集合本身的内容（例如：’Add'方法或索引的设置项）
		/// </summary>
		ModifyExistingContent = 2,

		/// <summary>
		/// 存在修改的集合前本身（例如：’Clear()‘方法）
		/// </summary>
		UpdatedContent = ModifyExistingContent | 4,
	}

	/// <summary>
	/// 断言评估条件
	/// </summary>
	public enum AssertionConditionType
	{
		/// <summary>
		/// Indicates that in method execution context marked element contains value, which is true
		/// </summary>
		IS_TRUE = 0,

		/// <summary>
		/// Indicates that in method execution context marked element contains value, which is false
		/// </summary>
		IS_FALSE = 1,

		/// <summary>
		/// Indicates that in method execution context marked element contains null value
		/// </summary>
		IS_NULL = 2,

		/// <summary>
		/// Indicates that in method execution context marked element contains not null value
		/// </summary>
		IS_NOT_NULL = 3
	}
}
