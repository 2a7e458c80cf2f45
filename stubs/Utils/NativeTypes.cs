// Stand-in for the native types of the Microsoft C++ runtime and of Win32 that part 008's C++/CLI module (Module.cs)
// names only through pointers: std::string (k), std::vector<std::string> (s) and their helpers, the C++ exception,
// the C stdio FILE (_iobuf), a module handle (HINSTANCE__) and the throw information of _CxxThrowException.
// Module.cs reaches into them by byte offsets, so they are opaque.
namespace std
{
    internal struct _String_base { }
    internal struct k { }
    internal struct s { internal struct iterator { } internal struct const_iterator { } }
    internal struct logic_error { }
    internal struct aa { }
    internal struct ab { }
    internal struct t { }
    internal struct z { }
    internal struct _Nonscalar_ptr_iterator_tag { }
}

internal struct exception { }
internal struct _iobuf { }
internal struct HINSTANCE__ { }
internal struct _s__ThrowInfo { }
