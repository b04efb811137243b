/*
 * Callback signature that receives the Script that has finished.
 */
using asapi;

namespace meldanix.models.script {
    public delegate void ScriptFinishedDelegate(Script script);
}
