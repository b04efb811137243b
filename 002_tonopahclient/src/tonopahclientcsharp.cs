/*
 * Declares an empty public class in the tonopahclient namespace.
 */
namespace tonopahclient {

public class tonopahclientcsharp {
}

}
