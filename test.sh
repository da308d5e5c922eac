#!/usr/bin/env bash
# Builds and starts the application through serve.sh, sends requests with curl and checks
# the answers and the event log; the last line says how many tests passed and failed.
root=$(cd "$(dirname "$0")" && pwd)
cd "$root"
url=http://127.0.0.1:8080
log=eventlog/Application
pass=0 fail=0

dotnet build -nologo -v q || exit 1
rm -rf eventlog
out=$(mktemp)
./serve.sh > "$out" 2>&1 &
serve=$!
trap 'kill $serve 2>/dev/null; wait; rm -f "$out"' EXIT
for i in $(seq 120); do
	kill -0 $serve 2>/dev/null || break
	case $(curl -s -o /dev/null -w '%{http_code}' $url/) in 000|502) sleep 1 ;; *) break ;; esac
done

# status PATH: the HTTP status code of a GET of PATH
status() { curl -s -o /dev/null -w '%{http_code}' "$url$1"; }
# next: the number of the next event log entry
next() { echo $(( $(ls $log/*.log 2>/dev/null | wc -l) + 1 )); }
# written N: "source|message" of each event log entry from number N on, in the order written
written() {
	local n=$1
	while [ -f $log/$n.log ]; do
		echo "$(grep -a '^Source: ' $log/$n.log | cut -c9-)|$(sed -n '/^ReplacementStrings:/,$p' $log/$n.log | tail -n +2 | tr -d '\0')"
		n=$((n + 1))
	done
}
# entries N: written N, once the request's OrderHttpModule_OnEndRequest entry is there (Mono may write it after answering)
entries() {
	for i in $(seq 50); do written $1 | grep -q '^OrderHttpModule_OnEndRequest|' && break; sleep 0.2; done
	written $1
}
check() {
	if "$@"; then pass=$((pass + 1)); echo "ok - $1"; else fail=$((fail + 1)); echo "FAIL - $1"; fi
}

modules_log_pipeline_events_in_order() {
	local n=$(next)
	[ "$(status /README.md)" = 200 ] && [ "$(entries $n)" = "HttpModule_BeginRequest|/README.md
OrderHttpModule_OnBeginRequest|/README.md
OrderHttpModule_OnAuthenticateRequest|
OrderHttpModule_OnAuthorizeRequest|
OrderHttpModule_OnResolveRequestCache|
OrderHttpModule_OnAcquireRequestState|
OrderHttpModule_OnPreRequestHandlerExecute|
OrderHttpModule_OnPreSendRequestHeaders|
OrderHttpModule_OnPreSendRequestContent|
OrderHttpModule_OnPostRequestHandlerExecute|
OrderHttpModule_OnReleaseRequestState|
OrderHttpModule_OnUpdateRequestCache|
OrderHttpModule_OnEndRequest|" ] || return 1
	n=$(next)
	[ "$(status /nope)" = 404 ] && entries $n | grep -qx 'OrderHttpModule_OnError|'
}
check modules_log_pipeline_events_in_order

geometry_service_calculates_distance() {
	curl -s -H 'Content-Type: text/xml; charset=utf-8' -H 'SOAPAction: "urn:geometry#CalcDistance"' $url/GeometryService.asmx --data '<soap:Envelope xmlns:soap="http://schemas.xmlsoap.org/soap/envelope/"><soap:Body><g:CalcDistance xmlns:g="urn:geometry"><dest><x>4</x><y>6</y></dest><orig><x>1</x><y>2</y></orig></g:CalcDistance></soap:Body></soap:Envelope>' | grep -q '<return xmlns="">5</return>' &&
		curl -sf $url/GeometryService.wsdl | grep -q '<binding name="GeometrySoapBinding"'
}
check geometry_service_calculates_distance

handler_serves_company_pages() {
	local n=$(next)
	curl -sf $url/acme/Default.htm | grep -q '<h1>acme</h1>' && entries $n | grep -qx 'HttpHandlerProcessRequest|/acme/Default.htm' &&
		[ "$(status /acme/Nope.htm)" = 404 ]
}
check handler_serves_company_pages

[ $fail = 0 ] || cat "$out"
echo "$pass passed, $fail failed"
[ $fail = 0 ]
