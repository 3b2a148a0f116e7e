using System;

namespace DryIoc;

public delegate object CreateScopedValue();

[Flags]
public enum DynamicRegistrationFlags : byte {
    NoFlags = 0,
    AsFallback = 1,
    Service = 2,
    Decorator = 4,
    DecoratorOfAnyTypeViaObjectServiceType = 8,
}

public enum ErrorCheck : int {
    Unspecified = 0,
    InvalidCondition = 1,
    IsNull = 2,
    IsNotOfType = 3,
    TypeIsNotOfType = 4,
    OperationThrows = 5,
    CollectedExceptions = 6,
}

public delegate object FactoryDelegate(IResolverContext r);

public delegate TService FactoryDelegate<TService>(IResolverContext r);

[Flags]
public enum FactoryFlags : byte {
    Default = 0,
    PleaseDontSetDoNotCache = 1,
    DoNotCache = 2,
    AsResolutionCall = 4,
}

public delegate FactoryMethod FactoryMethodSelector(Request request);

public enum FactoryType : byte {
    Service = 0,
    Decorator = 1,
    Wrapper = 2,
}
